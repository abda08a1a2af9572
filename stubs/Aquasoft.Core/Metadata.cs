// Stand-in for the UI metadata part of the Aquasoft.Core framework (not served by any package
// registry): entity and member metadata read from public properties, the default formatter and
// the caption and resource helpers that the signer calls.
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using System.Reflection;
using Aquasoft.Core.UI.Metadata.Formatting;

namespace Aquasoft.Core.UI.Metadata
{
    public enum MemberEditMode
    {
        Editable,
        ReadOnly,
    }

    public class EntityUIMetadata
    {
        private readonly List<MemberUIMetadata> members = new List<MemberUIMetadata>();

        public EntityUIMetadata(Type entityType)
        {
            EntityType = entityType;
            Caption = entityType.Name;
        }

        public Type EntityType { get; }

        public string Caption { get; set; }

        public MemberEditMode EditMode { get; set; }

        public IEnumerable<MemberUIMetadata> Members => members;

        public MemberUIMetadata this[string memberName] => members.First(m => m.MemberName == memberName);

        public void AddMember(MemberUIMetadata member)
        {
            members.Add(member);
        }

        /// <summary>
        /// One member for each public instance property; inherit adds the properties of base types.
        /// </summary>
        public static EntityUIMetadata CreateDefault(Type entityType, bool inherit)
        {
            var metadata = new EntityUIMetadata(entityType);
            var flags = BindingFlags.Public | BindingFlags.Instance | (inherit ? 0 : BindingFlags.DeclaredOnly);
            foreach (PropertyInfo property in entityType.GetProperties(flags))
                metadata.AddMember(new MemberUIMetadata(metadata, property.Name) { Required = property.IsDefined(typeof(RequiredAttribute), true) });
            return metadata;
        }
    }

    public class MemberUIMetadata
    {
        private readonly IMemberFormatter formatter;

        public MemberUIMetadata(EntityUIMetadata entityMetadata, string memberName)
        {
            EntityMetadata = entityMetadata;
            MemberName = memberName;
            Caption = memberName;
        }

        public MemberUIMetadata(EntityUIMetadata entityMetadata, string memberName, string caption, string description, int order, int width, IMemberFormatter formatter)
            : this(entityMetadata, memberName)
        {
            Caption = caption;
            this.formatter = formatter;
        }

        public MemberUIMetadata(MemberUIMetadata source)
            : this(source.EntityMetadata, source.MemberName, source.Caption, null, 0, 0, source.formatter)
        {
            Colspan = source.Colspan;
            Required = source.Required;
        }

        public EntityUIMetadata EntityMetadata { get; }

        public string MemberName { get; }

        public string Caption { get; set; }

        public int Colspan { get; set; } = 1;

        public bool Required { get; set; }


        protected virtual Type GetMemberType()
        {
            return EntityMetadata.EntityType.GetProperty(MemberName)?.PropertyType;
        }
    }
}

namespace Aquasoft.Core.UI.Metadata.Attributes
{
    [AttributeUsage(AttributeTargets.Class)]
    public class ResourceEntityUIMetadataAttribute : Attribute
    {
        public string Cultures { get; set; }

        public MemberEditMode EditMode { get; set; }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class ResourceEnumUIMetadataAttribute : Attribute
    {
        public ResourceEnumUIMetadataAttribute(Type resourceType)
        {
            ResourceType = resourceType;
        }

        public Type ResourceType { get; }

        public string Cultures { get; set; }
    }
}

namespace Aquasoft.Core.UI.Metadata.Formatting
{
    public interface IMemberFormatter
    {
        string Format(string format, object arg, IFormatProvider formatProvider);
    }

    public class DefaultFormatter : IMemberFormatter
    {
        public virtual string Format(string format, object arg, IFormatProvider formatProvider)
        {
            var formattable = arg as IFormattable;
            return formattable != null ? formattable.ToString(format, formatProvider) : arg?.ToString();
        }
    }
}

namespace Aquasoft.Core.UI.UIBuilding.Wpf
{
    public class EntitySimpleLayout
    {
    }
}

namespace Aquasoft.Core.Model
{
    public interface ICaptionProvider
    {
        string GetCaption(Type type, string propertyName);
    }
}

namespace Aquasoft.Core.Resources
{
    using System.Resources;

    /// <summary>
    /// The resource managers whose strings a window shows.
    /// </summary>
    public class ResourceDictionary
    {
        private readonly ResourceManager[] resourceManagers;

        public ResourceDictionary(ResourceManager[] resourceManagers)
        {
            this.resourceManagers = resourceManagers;
        }
    }
}
