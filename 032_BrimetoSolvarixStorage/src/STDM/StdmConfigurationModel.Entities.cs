/*
 * Declares the XML-serializer classes for the entities, columns, value lists and relations of an
 * STDM configuration. It also holds a reader that turns a whole file into a
 * StdmConfigurationModel. Element and attribute names come from the serializer attributes, and XML
 * names are case-sensitive. Attributes missing from the file leave their string properties null.
 */
namespace Brimeto.Solvarix.Storage.STDM
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Xml.Serialization;

    /// <summary>
    /// One relation of the profile: a foreign key or lookup column of the child entity pointing at
    /// the parent entity or value list, by name.
    /// </summary>
    [System.Xml.Serialization.XmlRootAttribute(ElementName = "EntityRelation")]
    public class EntityRelation
    {
        [System.Xml.Serialization.XmlAttributeAttribute(AttributeName = "name")]
        public string Name { get; set; }

        [System.Xml.Serialization.XmlAttributeAttribute(AttributeName = "parent")]
        public string Parent { get; set; }

        [System.Xml.Serialization.XmlAttributeAttribute(AttributeName = "child")]
        public string Child { get; set; }

        /// <summary>
        /// The attribute is kept as one raw string; no splitting into separate columns happens
        /// here.
        /// </summary>
        [System.Xml.Serialization.XmlAttributeAttribute(AttributeName = "displayColumns")]
        public string DisplayColumns { get; set; }
    }

    [System.Xml.Serialization.XmlRootAttribute(ElementName = "CodeValue")]
    public class CodeValue
    {
        [System.Xml.Serialization.XmlAttributeAttribute(AttributeName = "value")]
        public string Value { get; set; }

        [System.Xml.Serialization.XmlAttributeAttribute(AttributeName = "code")]
        public string Code { get; set; }
    }

    [System.Xml.Serialization.XmlRootAttribute(ElementName = "ValueList")]
    public class ValueList
    {
        /// <summary>
        /// Because of XmlElement, CodeValue elements sit directly under ValueList with no wrapper
        /// element; unlike Columns.Column, this list has no initializer.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("CodeValue")]
        public List<CodeValue> CodeValue { get; set; }

        [System.Xml.Serialization.XmlAttributeAttribute(AttributeName = "name")]
        public string Name { get; set; }
    }

    [System.Xml.Serialization.XmlRootAttribute(ElementName = "ValueLists")]
    public class ValueLists
    {
        [System.Xml.Serialization.XmlElementAttribute("ValueList")]
        public List<ValueList> ValueList { get; set; }
    }

    /// <summary>
    /// No members, so the serializer skips whatever content an Associations element has.
    /// </summary>
    [System.Xml.Serialization.XmlRootAttribute(ElementName = "Associations")]
    public class Associations
    {
    }

    [System.Xml.Serialization.XmlRootAttribute(ElementName = "Relation")]
    public class Relation
    {
        [System.Xml.Serialization.XmlAttributeAttribute(AttributeName = "name")]
        public string Name { get; set; }
    }

    [System.Xml.Serialization.XmlRootAttribute(ElementName = "Column")]
    public class Column
    {
        [System.Xml.Serialization.XmlElementAttribute("Relation")]
        public Relation Relation { get; set; }

        [System.Xml.Serialization.XmlAttributeAttribute(AttributeName = "name")]
        public string Name { get; set; }

        [System.Xml.Serialization.XmlAttributeAttribute(AttributeName = "description")]
        public string Description { get; set; }

        /// <summary>
        /// The attribute name must be exactly "TYPE_INFO" in the file, unlike the camelCase names
        /// used elsewhere.
        /// </summary>
        [System.Xml.Serialization.XmlAttributeAttribute(AttributeName = "TYPE_INFO")]
        public string TYPEINFO { get; set; }

        /// <summary>
        /// Minimum and Maximum stay text; no numeric parsing or range check happens in these
        /// classes.
        /// </summary>
        [System.Xml.Serialization.XmlAttributeAttribute(AttributeName = "minimum")]
        public string Minimum { get; set; }

        [System.Xml.Serialization.XmlAttributeAttribute(AttributeName = "maximum")]
        public string Maximum { get; set; }

        /// <summary>
        /// The file writes "True"/"False"; any case is read.
        /// </summary>
        [System.Xml.Serialization.XmlIgnoreAttribute]
        public bool Mandatory { get; set; }

        /// <summary>
        /// Reading "TRUE" or "true" sets true. Any other text, such as "1", "yes" or an empty
        /// value, sets false. A missing attribute never calls the setter, so Mandatory keeps its
        /// default of false.
        /// </summary>
        [System.Xml.Serialization.XmlAttributeAttribute(AttributeName = "mandatory")]
        public string MandatoryText
        {
            get { return Mandatory ? "True" : "False"; }
            set { Mandatory = string.Equals(value, "true", StringComparison.OrdinalIgnoreCase); }
        }
    }

    [System.Xml.Serialization.XmlRootAttribute(ElementName = "Columns")]
    public class Columns
    {
        /// <summary>
        /// The initializer means a new Columns, and so a new Entity, never holds a null Column
        /// list.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("Column")]
        public List<Column> Column { get; set; } = new List<Column>();
    }

    [System.Xml.Serialization.XmlRootAttribute(ElementName = "Entity")]
    public class Entity
    {
        [System.Xml.Serialization.XmlElementAttribute("Columns")]
        public Columns Columns { get; set; } = new Columns();

        [System.Xml.Serialization.XmlAttributeAttribute(AttributeName = "name")]
        public string Name { get; set; }

        [System.Xml.Serialization.XmlAttributeAttribute(AttributeName = "shortName")]
        public string ShortName { get; set; }

        [System.Xml.Serialization.XmlAttributeAttribute(AttributeName = "documentTypeLookup")]
        public string DocumentTypeLookup { get; set; }
    }

    /// <summary>
    /// Reads an STDM configuration file (document element "Configuration").
    /// </summary>
    public class StdmConfigurationReader
    {
        /// <summary>
        /// File.OpenRead throws if the file is missing or unreadable. The serializer wraps
        /// malformed XML in an InvalidOperationException. The using block closes the stream in both
        /// cases, and a new serializer is built on every call.
        /// </summary>
        public StdmConfigurationModel Deserialize(string filePath)
        {
            var serializer = new XmlSerializer(typeof(StdmConfigurationModel));
            using (var stream = File.OpenRead(filePath))
            {
                return (StdmConfigurationModel)serializer.Deserialize(stream);
            }
        }
    }
}
