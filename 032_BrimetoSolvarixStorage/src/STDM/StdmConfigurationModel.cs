/*
 * Maps a configuration XML document onto plain classes for System.Xml.Serialization.XmlSerializer:
 * a Configuration root holds Profile elements, each Profile holds entities, relations and a
 * SocialTenure section, and SocialTenure holds validity bounds, a spatial unit mapping and custom
 * attributes. The serializer creates each object through its implicit parameterless constructor
 * and fills it through the public setters: XmlAttribute properties come from attributes on the
 * element, and XmlElement properties come from child elements. The classes hold no logic, defaults
 * or validation, and each private field is reached only through its property. An element or
 * attribute missing from the document leaves that property at its type's default. Serializing an
 * object back to XML uses the same attribute and element names.
 */
namespace Brimeto.Solvarix.Storage.STDM
{
    using System;
    using System.Collections.Generic;
    using System.Xml.Serialization;

    /// <summary>
    /// Each EntityRelation child written directly under Relations becomes one item of the list, in
    /// document order, because XmlElement on a List property maps repeated elements with no extra
    /// wrapper element around them.
    /// </summary>
    [System.Xml.Serialization.XmlRootAttribute(ElementName = "Relations")]
    public class Relations
    {

        /// <summary>
        /// The field starts null and is assigned only through the setter, either by the serializer
        /// or by calling code, so callers should not assume a list exists.
        /// </summary>
        private System.Collections.Generic.List<EntityRelation> entityRelationField;

        [System.Xml.Serialization.XmlElementAttribute("EntityRelation")]
        public System.Collections.Generic.List<EntityRelation> EntityRelation
        {
            get
            {
                return this.entityRelationField;
            }
            set
            {
                this.entityRelationField = value;
            }
        }
    }

    /// <summary>
    /// Both bounds are XML attributes parsed as DateTime in the XML Schema dateTime format, and
    /// text that does not parse makes deserialization fail. If an attribute is missing, its
    /// property stays at default(DateTime), which is DateTime.MinValue. Nothing here compares
    /// minimum with maximum, so any pair of values is accepted.
    /// </summary>
    [System.Xml.Serialization.XmlRootAttribute(ElementName = "Start")]
    public class Start
    {

        private System.DateTime minimumField;

        private System.DateTime maximumField;

        [System.Xml.Serialization.XmlAttributeAttribute(AttributeName = "minimum")]
        public System.DateTime Minimum
        {
            get
            {
                return this.minimumField;
            }
            set
            {
                this.minimumField = value;
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute(AttributeName = "maximum")]
        public System.DateTime Maximum
        {
            get
            {
                return this.maximumField;
            }
            set
            {
                this.maximumField = value;
            }
        }
    }

    /// <summary>
    /// End has the same shape as Start but is a separate type, so Validity can expose Start and End
    /// as distinct properties. A change to one class's attributes does not carry over to the other.
    /// </summary>
    [System.Xml.Serialization.XmlRootAttribute(ElementName = "End")]
    public class End
    {

        private System.DateTime minimumField;

        private System.DateTime maximumField;

        [System.Xml.Serialization.XmlAttributeAttribute(AttributeName = "minimum")]
        public System.DateTime Minimum
        {
            get
            {
                return this.minimumField;
            }
            set
            {
                this.minimumField = value;
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute(AttributeName = "maximum")]
        public System.DateTime Maximum
        {
            get
            {
                return this.maximumField;
            }
            set
            {
                this.maximumField = value;
            }
        }
    }

    /// <summary>
    /// When the Start or End child element is missing, the matching property stays null. Reading
    /// Validity.Start.Minimum therefore needs a null check on Validity and on Start first.
    /// </summary>
    [System.Xml.Serialization.XmlRootAttribute(ElementName = "Validity")]
    public class Validity
    {

        private Start startField;

        private End endField;

        [System.Xml.Serialization.XmlElementAttribute("Start")]
        public Start Start
        {
            get
            {
                return this.startField;
            }
            set
            {
                this.startField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute("End")]
        public End End
        {
            get
            {
                return this.endField;
            }
            set
            {
                this.endField = value;
            }
        }
    }

    /// <summary>
    /// Both attributes are kept as strings exactly as written, with no parsing or lookup. A missing
    /// attribute leaves its property null.
    /// </summary>
    [System.Xml.Serialization.XmlRootAttribute(ElementName = "Mapping")]
    public class Mapping
    {

        private string tenureTypeListField;

        private string spatialUnitField;

        [System.Xml.Serialization.XmlAttributeAttribute(AttributeName = "tenureTypeList")]
        public string TenureTypeList
        {
            get
            {
                return this.tenureTypeListField;
            }
            set
            {
                this.tenureTypeListField = value;
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute(AttributeName = "spatialUnit")]
        public string SpatialUnit
        {
            get
            {
                return this.spatialUnitField;
            }
            set
            {
                this.spatialUnitField = value;
            }
        }
    }

    /// <summary>
    /// This property holds a single Mapping rather than a list, unlike Relations. Code that reads
    /// it gets one object or null.
    /// </summary>
    [System.Xml.Serialization.XmlRootAttribute(ElementName = "SpatialUnitTenureMappings")]
    public class SpatialUnitTenureMappings
    {

        private Mapping mappingField;

        [System.Xml.Serialization.XmlElementAttribute("Mapping")]
        public Mapping Mapping
        {
            get
            {
                return this.mappingField;
            }
            set
            {
                this.mappingField = value;
            }
        }
    }

    /// <summary>
    /// TenureEntity pairs a tenureTypeList attribute with an entity attribute, and both are kept as
    /// unparsed strings. The tenureTypeList attribute has the same name as the one on Mapping and
    /// on SocialTenure, but each class stores its own copy.
    /// </summary>
    [System.Xml.Serialization.XmlRootAttribute(ElementName = "TenureEntity")]
    public class TenureEntity
    {

        private string tenureTypeListField;

        private string entityField;

        [System.Xml.Serialization.XmlAttributeAttribute(AttributeName = "tenureTypeList")]
        public string TenureTypeList
        {
            get
            {
                return this.tenureTypeListField;
            }
            set
            {
                this.tenureTypeListField = value;
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute(AttributeName = "entity")]
        public string Entity
        {
            get
            {
                return this.entityField;
            }
            set
            {
                this.entityField = value;
            }
        }
    }

    /// <summary>
    /// CustomAttributes wraps exactly one TenureEntity child. If that child element is missing,
    /// TenureEntity stays null.
    /// </summary>
    [System.Xml.Serialization.XmlRootAttribute(ElementName = "CustomAttributes")]
    public class CustomAttributes
    {

        private TenureEntity tenureEntityField;

        [System.Xml.Serialization.XmlElementAttribute("TenureEntity")]
        public TenureEntity TenureEntity
        {
            get
            {
                return this.tenureEntityField;
            }
            set
            {
                this.tenureEntityField = value;
            }
        }
    }

    /// <summary>
    /// SocialTenure combines three child elements (Validity, SpatialUnitTenureMappings,
    /// CustomAttributes) with five attributes on the SocialTenure element itself. Any child element
    /// that is missing leaves its property null, while the string attributes stay null and the bool
    /// stays false.
    /// </summary>
    [System.Xml.Serialization.XmlRootAttribute(ElementName = "SocialTenure")]
    public class SocialTenure
    {

        private Validity validityField;

        private SpatialUnitTenureMappings spatialUnitTenureMappingsField;

        private CustomAttributes customAttributesField;

        private string layerDisplayField;

        private string tenureTypeListField;

        private string spatialUnitField;

        /// <summary>
        /// The serializer reads this as an XML Schema boolean, so "true", "false", "1" and "0" are
        /// accepted and any other text makes deserialization fail. A missing attribute leaves the
        /// value false.
        /// </summary>
        private bool supportsMultiplePartiesField;

        private string partyField;

        [System.Xml.Serialization.XmlElementAttribute("Validity")]
        public Validity Validity
        {
            get
            {
                return this.validityField;
            }
            set
            {
                this.validityField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute("SpatialUnitTenureMappings")]
        public SpatialUnitTenureMappings SpatialUnitTenureMappings
        {
            get
            {
                return this.spatialUnitTenureMappingsField;
            }
            set
            {
                this.spatialUnitTenureMappingsField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute("CustomAttributes")]
        public CustomAttributes CustomAttributes
        {
            get
            {
                return this.customAttributesField;
            }
            set
            {
                this.customAttributesField = value;
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute(AttributeName = "layerDisplay")]
        public string LayerDisplay
        {
            get
            {
                return this.layerDisplayField;
            }
            set
            {
                this.layerDisplayField = value;
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute(AttributeName = "tenureTypeList")]
        public string TenureTypeList
        {
            get
            {
                return this.tenureTypeListField;
            }
            set
            {
                this.tenureTypeListField = value;
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute(AttributeName = "spatialUnit")]
        public string SpatialUnit
        {
            get
            {
                return this.spatialUnitField;
            }
            set
            {
                this.spatialUnitField = value;
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute(AttributeName = "supportsMultipleParties")]
        public bool SupportsMultipleParties
        {
            get
            {
                return this.supportsMultiplePartiesField;
            }
            set
            {
                this.supportsMultiplePartiesField = value;
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute(AttributeName = "party")]
        public string Party
        {
            get
            {
                return this.partyField;
            }
            set
            {
                this.partyField = value;
            }
        }
    }

    /// <summary>
    /// A Profile corresponds to one Profile element. Its Entity list is filled from Entity elements
    /// placed directly under Profile, while ValueLists, Associations, Relations and SocialTenure
    /// are each single child elements that stay null when missing. The name and description values
    /// come from attributes of Profile.
    /// </summary>
    [System.Xml.Serialization.XmlRootAttribute(ElementName = "Profile")]
    public class Profile
    {

        private ValueLists valueListsField;

        private Associations associationsField;

        /// <summary>
        /// Like the other list fields, this field starts null and is replaced as a whole by the
        /// setter.
        /// </summary>
        private System.Collections.Generic.List<Entity> entityField;

        private Relations relationsField;

        private SocialTenure socialTenureField;

        private string descriptionField;

        private string nameField;

        [System.Xml.Serialization.XmlElementAttribute("ValueLists")]
        public ValueLists ValueLists
        {
            get
            {
                return this.valueListsField;
            }
            set
            {
                this.valueListsField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute("Associations")]
        public Associations Associations
        {
            get
            {
                return this.associationsField;
            }
            set
            {
                this.associationsField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute("Entity")]
        public System.Collections.Generic.List<Entity> Entity
        {
            get
            {
                return this.entityField;
            }
            set
            {
                this.entityField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute("Relations")]
        public Relations Relations
        {
            get
            {
                return this.relationsField;
            }
            set
            {
                this.relationsField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute("SocialTenure")]
        public SocialTenure SocialTenure
        {
            get
            {
                return this.socialTenureField;
            }
            set
            {
                this.socialTenureField = value;
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute(AttributeName = "description")]
        public string Description
        {
            get
            {
                return this.descriptionField;
            }
            set
            {
                this.descriptionField = value;
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute(AttributeName = "name")]
        public string Name
        {
            get
            {
                return this.nameField;
            }
            set
            {
                this.nameField = value;
            }
        }
    }

    /// <summary>
    /// StdmConfigurationModel is the document root and maps the Configuration element. Its XmlRoot
    /// attribute sets the root element name when a serializer is built for this type. The XmlRoot
    /// attributes on the other classes only matter if one of those classes is serialized on its
    /// own, because nested element names come from the XmlElement attribute on the referencing
    /// property.
    /// </summary>
    [System.Xml.Serialization.XmlRootAttribute(ElementName = "Configuration")]
    public class StdmConfigurationModel
    {

        private System.Collections.Generic.List<Profile> profileField;

        private string versionField;

        /// <summary>
        /// For example, a document whose Configuration element has version="1" and two Profile
        /// children named a and b deserializes to Version "1" and a Profile list of count 2, with
        /// names a then b.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("Profile")]
        public System.Collections.Generic.List<Profile> Profile
        {
            get
            {
                return this.profileField;
            }
            set
            {
                this.profileField = value;
            }
        }

        /// <summary>
        /// The version is stored as the raw attribute text and is never parsed or compared. A
        /// missing attribute leaves it null.
        /// </summary>
        [System.Xml.Serialization.XmlAttributeAttribute(AttributeName = "version")]
        public string Version
        {
            get
            {
                return this.versionField;
            }
            set
            {
                this.versionField = value;
            }
        }
    }
}
