// Stand-in for the validation part of the Aquasoft.Core framework (not served by any package
// registry): required members of an entity are checked against its UI metadata.
using System;
using System.Collections.Generic;
using System.Linq;
using Aquasoft.Core.Model;
using Aquasoft.Core.UI.Metadata;
using Aquasoft.Core.Validation;

namespace Aquasoft.Core.Validation
{
    public class ValidationResultItem
    {
        public ValidationResultItem(Type entityType, string memberName, string message)
        {
            EntityType = entityType;
            MemberName = memberName;
            Message = message;
        }

        public Type EntityType { get; }

        public string MemberName { get; }

        public string Message { get; }
    }

    public class ValidationResult
    {
        public List<ValidationResultItem> Items { get; } = new List<ValidationResultItem>();

        /// <summary>
        /// The messages with the member names replaced by the captions the provider gives.
        /// </summary>
        public IEnumerable<ValidationResultItem> Localize(ICaptionProvider localizationProvider)
        {
            return Items.Select(i => new ValidationResultItem(i.EntityType, i.MemberName,
                string.Format(i.Message, localizationProvider.GetCaption(i.EntityType, i.MemberName))));
        }
    }

    public class ValidationException : Exception
    {
        public ValidationException(ValidationResult validationResult)
            : base(string.Join(Environment.NewLine, validationResult.Items.Select(i => string.Format(i.Message, i.MemberName))))
        {
            ValidationResult = validationResult;
        }

        public ValidationResult ValidationResult { get; }
    }
}

namespace Aquasoft.Core.UI.Metadata.Validators
{
    public class MetadataEntityValidator
    {
        /// <summary>
        /// A required member whose value is null or an empty string is an error.
        /// </summary>
        public ValidationResult Validate(object entity, EntityUIMetadata metadata)
        {
            var result = new ValidationResult();
            foreach (var member in metadata.Members.Where(m => m.Required))
            {
                var value = entity == null ? null : metadata.EntityType.GetProperty(member.MemberName).GetValue(entity);
                if (value == null || value as string == "")
                    result.Items.Add(new ValidationResultItem(metadata.EntityType, member.MemberName, "{0}: a value is required."));
            }
            return result;
        }
    }

    public static class ValidationHelpers
    {
        public static void Validate(MetadataEntityValidator validator, object entity, EntityUIMetadata metadata)
        {
            var result = validator.Validate(entity, metadata);
            if (result.Items.Count > 0)
                throw new ValidationException(result);
        }
    }
}
