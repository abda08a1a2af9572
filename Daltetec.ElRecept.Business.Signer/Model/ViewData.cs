/*
 * Models a display description that is read from UTF-8 JSON. A ViewData has a localizable
 * description, logo bytes and tabs. Each tab has a localizable title and items, and each item has
 * a caption, a value, a type, a key and layout hints. Each localizable text picks the entry for
 * the current culture's language and falls back to an entry with no language. CustomConverter is a
 * separate Json.NET converter that turns date-like strings into DateTime values.
 */
using Newtonsoft.Json;
using System;
using System.Globalization;
using System.Linq;
using System.Text;

namespace Daltetec.ElRecept.Business.Signer.Model
{
    public class ViewData
    {
        ViewDataLocalizableText description;
        byte[] logo;
        ViewDataTab[] tabs;

        public ViewDataLocalizableText Description
        {
            get { return description; }
            set { description = value; }
        }

        public byte[] Logo
        {
            get { return logo; }
            set { logo = value; }
        }

        public ViewDataTab[] Tabs
        {
            get { return tabs; }
            set { tabs = value; }
        }

        /// <summary>
        /// Decodes the bytes as UTF-8 and lets Json.NET map JSON properties onto the public
        /// properties by name, case-insensitively. Logo is expected as a base64 string. Null input
        /// makes GetString throw, and the JSON literal null returns null.
        /// </summary>
        public static ViewData DeserializeViewData(byte[] jsonBytes)
        {
            return JsonConvert.DeserializeObject<ViewData>(Encoding.UTF8.GetString(jsonBytes));
        }
    }

    public class CustomConverter : JsonConverter
    {
        /// <summary>
        /// Accepts every type, so it handles any member or serializer it is attached to.
        /// </summary>
        public override bool CanConvert(Type objectType) => true;

        public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
        {
            DateTime date;
            // A string token becomes a DateTime only if DateTime.TryParse accepts it under the
            // current culture, as an ISO-formatted date string would. Anything else, such as "abc"
            // or the number 5, comes back unchanged as reader.Value.
            return ((reader.TokenType == JsonToken.String) && DateTime.TryParse(reader.Value.ToString(), out date)) ? date : reader.Value;
        }

        public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
        {
            // Writes the value as a single primitive, so it needs a type that
            // JsonWriter.WriteValue can take.
            writer.WriteValue(value);
        }
    }

    [Aquasoft.Core.UI.Metadata.Attributes.ResourceEntityUIMetadata(Cultures="en")]
    public class ViewDataItem
    {
        ViewDataLocalizableText caption;
        /// <summary>
        /// Typed as object, so plain Json.NET deserialization leaves a primitive such as long,
        /// double, string or bool here, or a JToken for nested JSON.
        /// </summary>
        Object value;
        ViewDataValueType type;
        string key;
        int? textStyle;
        int? colspan;
        string format;

        public ViewDataLocalizableText Caption
        {
            get { return caption; }
            set { caption = value; }
        }

        public Object Value
        {
            get { return this.value; }
            set { this.value = value; }
        }

        public ViewDataValueType Type
        {
            get { return type; }
            set { type = value; }
        }

        public string Key
        {
            get { return key; }
            set { key = value; }
        }

        public int? TextStyle
        {
            get { return textStyle; }
            set { textStyle = value; }
        }

        /// <summary>
        /// How many columns the item spans in its tab; null means one.
        /// </summary>
        public int? Colspan
        {
            get { return colspan; }
            set { colspan = value; }
        }

        /// <summary>
        /// A composite format string for the value, e.g. "BMI: {0}"; null leaves the value to the
        /// default formatting.
        /// </summary>
        public string Format
        {
            get { return format; }
            set { format = value; }
        }
    }

    public class ViewDataLocalizableText
    {
        ViewDataLocalizableTextItem[] texts;

        public ViewDataLocalizableText()
        {
        }

        public ViewDataLocalizableText(ViewDataLocalizableTextItem[] texts)
        {
            this.texts = texts;
        }

        public ViewDataLocalizableTextItem[] Texts
        {
            get { return texts; }
            set { texts = value; }
        }

        public string LocalizedText
        {
            get
            {
                // Texts must not be null, or FirstOrDefault throws. Lang is compared exactly with
                // the lowercased two-letter language of the current culture. For example, cs-CZ
                // gives "cs", so an entry tagged "CS" would not match.
                var item = Texts.FirstOrDefault(x => x.Lang == CultureInfo.CurrentCulture.TwoLetterISOLanguageName.ToLower());
                if (item != null)
                    return item.Text;
                // Without an exact match, the first entry whose Lang is null or empty serves as
                // the default. If there is neither, the result is null.
                var fallback = Texts.FirstOrDefault(x => string.IsNullOrEmpty(x.Lang));
                return fallback == null ? null : fallback.Text;
            }
        }
    }

    public class ViewDataLocalizableTextItem
    {
        string lang;
        string text;

        public ViewDataLocalizableTextItem()
        {
        }

        public ViewDataLocalizableTextItem(string text, string lang)
        {
            this.text = text;
            this.lang = lang;
        }

        public string Lang
        {
            get { return lang; }
            set { lang = value; }
        }

        public string Text
        {
            get { return text; }
            set { text = value; }
        }
    }

    public class ViewDataTab
    {
        ViewDataLocalizableText title;
        ViewDataItem[] items;

        public ViewDataLocalizableText Title
        {
            get { return title; }
            set { title = value; }
        }

        public ViewDataItem[] Items
        {
            get { return items; }
            set { items = value; }
        }
    }
}
