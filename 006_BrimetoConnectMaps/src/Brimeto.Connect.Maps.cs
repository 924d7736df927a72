/*
 * Defines event-argument types for reporting download and upload progress and completion, plus
 * data classes whose properties map to named keys for authentication, the current user and map
 * layers. Progress arguments carry a byte count against an expected total. Completion arguments
 * extend AsyncCompletedEventArgs with a string result. Each model class holds only backing fields
 * and properties tagged with RestSharp's SerializeAs, so a property's key comes from that
 * attribute's Name rather than the property name. Two model classes also carry a static SelectCode
 * that subtracts a base from an input code and maps a few of the resulting offsets to fixed
 * negative values.
 */
using System;
using System.Collections.Generic;
using System.Net;
using Newtonsoft.Json;
using RestSharp;
using RestSharp.Serializers;
using System.ComponentModel;

namespace Brimeto.Connect.Maps
{
    /// <summary>
    /// Reports progress as a received count against an expected total. The class is public, but its
    /// constructor and both properties are internal, so code outside this assembly can receive an
    /// instance but cannot build one or read its counts.
    /// </summary>
    public class DownloadProgressChangedEventArgs : System.EventArgs
    {
        private long bytesReceived;
        private long totalBytesToReceive;

        /// <summary>
        /// Assigns through the private setters without relating the two values. A received count
        /// above the total, or a total of zero, passes through unchanged, so a caller turning these
        /// into a percentage must guard the divisor itself.
        /// </summary>
        internal DownloadProgressChangedEventArgs(long BytesReceived, long TotalBytesToReceive)
        {
            this.BytesReceived = BytesReceived;
            this.TotalBytesToReceive = TotalBytesToReceive;
        }

        /// <summary>
        /// The setter is private, so the value is fixed once the constructor has run and the
        /// instance can be handed to several handlers without being changed.
        /// </summary>
        internal long BytesReceived
        {
            get
            {
                return this.bytesReceived;
            }
            private set
            {
                this.bytesReceived = value;
            }
        }

        internal long TotalBytesToReceive
        {
            get
            {
                return this.totalBytesToReceive;
            }
            private set
            {
                this.totalBytesToReceive = value;
            }
        }
    }
}

namespace Brimeto.Connect.Maps
{
    /// <summary>
    /// Passes the error, cancel flag and user state to AsyncCompletedEventArgs and keeps only the
    /// string payload here. The class is internal, so only this assembly can raise or handle events
    /// that carry it.
    /// </summary>
    internal class DownloadCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs
    {
        private string result;

        internal DownloadCompletedEventArgs(System.Exception exception, bool cancelled, object userState, string Result) :
                base(exception, cancelled, userState)
        {
            this.Result = Result;
        }

        /// <summary>
        /// The getter returns the stored string without calling the base class's
        /// RaiseExceptionIfNecessary. Reading it after a failed or cancelled operation therefore
        /// yields whatever string was passed in instead of throwing, so check Error and Cancelled
        /// before trusting it.
        /// </summary>
        internal string Result
        {
            get
            {
                return this.result;
            }
            private set
            {
                this.result = value;
            }
        }
    }
}

namespace Brimeto.Connect.Maps
{
    /// <summary>
    /// Mirrors the download progress type for the sending direction. It is public with an internal
    /// constructor and internal properties, so outside code can only pass instances along.
    /// </summary>
    public class UploadProgressChangedEventArgs : System.EventArgs
    {
        private long bytesSent;
        private long totalBytesToSend;

        /// <summary>
        /// No check ties BytesSent to TotalBytesToSend. A zero or smaller total is stored as given.
        /// </summary>
        internal UploadProgressChangedEventArgs(long BytesSent, long TotalBytesToSend)
        {
            this.BytesSent = BytesSent;
            this.TotalBytesToSend = TotalBytesToSend;
        }

        internal long BytesSent
        {
            get
            {
                return this.bytesSent;
            }
            private set
            {
                this.bytesSent = value;
            }
        }

        internal long TotalBytesToSend
        {
            get
            {
                return this.totalBytesToSend;
            }
            private set
            {
                this.totalBytesToSend = value;
            }
        }
    }
}

namespace Brimeto.Connect.Maps
{
    /// <summary>
    /// Upload counterpart of the download completion type, with the same internal visibility and
    /// the same string payload.
    /// </summary>
    internal class UploadCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs
    {
        private string result;

        internal UploadCompletedEventArgs(System.Exception exception, bool cancelled, object userState, string Result) :
                base(exception, cancelled, userState)
        {
            this.Result = Result;
        }

        /// <summary>
        /// Like the download result, this getter does not consult Error or Cancelled, so callers
        /// must check them first.
        /// </summary>
        internal string Result
        {
            get
            {
                return this.result;
            }
            private set
            {
                this.result = value;
            }
        }
    }
}

namespace Brimeto.Connect.Maps.Model
{
    /// <summary>
    /// Holds two token strings plus roles and entitlements, all as plain strings. Any list
    /// structure inside Roles or Entitlements is not parsed here and is left to whoever reads them.
    /// </summary>
    public class AuthResult
    {
        private string brideRoAccessTokenField;

        private string tcAccessTokenField;

        private string rolesField;

        private string entitlementsField;

        /// <summary>
        /// The explicit constructor does nothing. It keeps a public no-argument constructor
        /// available for reflection-based deserializers even if another constructor is added later.
        /// </summary>
        public AuthResult()
        {
        }

        /// <summary>
        /// The serialized names in this class differ in case. "brideRoAccessToken" starts lower-case,
        /// but "TcAccessToken" keeps its capital T. Changing either string changes the key that
        /// gets written or matched.
        /// </summary>
        [SerializeAs(Name = "brideRoAccessToken")]
        public string BrideRoAccessToken
        {
            get
            {
                return this.brideRoAccessTokenField;
            }
            set
            {
                this.brideRoAccessTokenField = value;
            }
        }

        [SerializeAs(Name = "TcAccessToken")]
        public string TcAccessToken
        {
            get
            {
                return this.tcAccessTokenField;
            }
            set
            {
                this.tcAccessTokenField = value;
            }
        }

        /// <summary>
        /// The key is lower case like brideRoAccessToken, leaving TcAccessToken as the only
        /// capitalised key in this class.
        /// </summary>
        [SerializeAs(Name = "roles")]
        public string Roles
        {
            get
            {
                return this.rolesField;
            }
            set
            {
                this.rolesField = value;
            }
        }

        [SerializeAs(Name = "entitlements")]
        public string Entitlements
        {
            get
            {
                return this.entitlementsField;
            }
            set
            {
                this.entitlementsField = value;
            }
        }

        /// <summary>
        /// Subtracts 47 and maps seven offsets to fixed negative values. Offset 2 and every
        /// unlisted offset return -1. For example, 55 gives offset 8 and returns -7, 47 gives
        /// offset 0 and returns -25, and 49 gives offset 2 and returns -1. Inputs below 47 produce
        /// negative offsets and fall to the default. Unless the code is built with overflow
        /// checking, the subtraction wraps near int.MinValue, and the wrapped value also lands in
        /// the default.
        /// </summary>
        internal static int SelectCode(int code)
        {
            switch (code - 47)
            {
                case 8:
                    return -7;
                case 2:
                    return -1;
                case 1:
                    return -3;
                case 3:
                    return -5;
                case 0:
                    return -25;
                case 7:
                    return -26;
                case 9:
                    return -10;
                default:
                    return -1;
            }
        }
    }

    /// <summary>
    /// Holds an email and a password under lower-case keys. The password sits in an ordinary string
    /// property for as long as this object is reachable.
    /// </summary>
    public class AuthRequest
    {
        private string emailAddressField;

        private string passwordField;

        [SerializeAs(Name = "emailAddress")]
        public string EmailAddress
        {
            get
            {
                return this.emailAddressField;
            }
            set
            {
                this.emailAddressField = value;
            }
        }

        [SerializeAs(Name = "password")]
        public string Password
        {
            get
            {
                return this.passwordField;
            }
            set
            {
                this.passwordField = value;
            }
        }
    }

    /// <summary>
    /// Holds a user's name, email, id, project list and links. Both lists stay null until they are
    /// assigned, so iterating either one on a freshly constructed instance throws.
    /// </summary>
    public class CurrentUser
    {
        private string userNameField;

        private string emailField;

        private System.Collections.Generic.List<UserProject> projectsField;

        private System.Collections.Generic.List<object> linksField;

        private string idField;

        [SerializeAs(Name = "userName")]
        public string UserName
        {
            get
            {
                return this.userNameField;
            }
            set
            {
                this.userNameField = value;
            }
        }

        [SerializeAs(Name = "email")]
        public string Email
        {
            get
            {
                return this.emailField;
            }
            set
            {
                this.emailField = value;
            }
        }

        [SerializeAs(Name = "projects")]
        public System.Collections.Generic.List<UserProject> Projects
        {
            get
            {
                return this.projectsField;
            }
            set
            {
                this.projectsField = value;
            }
        }

        /// <summary>
        /// Entries are typed as object, so each keeps whatever runtime shape the deserializer
        /// produces and must be inspected or cast before use.
        /// </summary>
        [SerializeAs(Name = "links")]
        public System.Collections.Generic.List<object> Links
        {
            get
            {
                return this.linksField;
            }
            set
            {
                this.linksField = value;
            }
        }

        [SerializeAs(Name = "id")]
        public string Id
        {
            get
            {
                return this.idField;
            }
            set
            {
                this.idField = value;
            }
        }
    }

    /// <summary>
    /// Pairs a numeric project identifier with a separate string identifier under distinct keys.
    /// Because ProjectId is a long, it reads 0 when no value was set.
    /// </summary>
    public class UserProject
    {
        private long projectIdField;

        private string projectVisibleIdField;

        public UserProject()
        {
        }

        [SerializeAs(Name = "projectId")]
        public long ProjectId
        {
            get
            {
                return this.projectIdField;
            }
            set
            {
                this.projectIdField = value;
            }
        }

        [SerializeAs(Name = "projectVisibleId")]
        public string ProjectVisibleId
        {
            get
            {
                return this.projectVisibleIdField;
            }
            set
            {
                this.projectVisibleIdField = value;
            }
        }

        /// <summary>
        /// Follows the same pattern as AuthResult.SelectCode, but with base 79. For example, 86
        /// gives offset 7 and returns -28, and 84 gives offset 5 and returns -160032. Offsets 2 and
        /// 6, and anything below 79, return -1 through the default.
        /// </summary>
        internal static int SelectCode(int code)
        {
            switch (code - 79)
            {
                case 7:
                    return -28;
                case 5:
                    return -160032;
                case 4:
                    return -12;
                case 3:
                    return -27;
                case 1:
                    return -21;
                case 0:
                    return -20;
                default:
                    return -1;
            }
        }
    }

    /// <summary>
    /// Holds a layer listing. Total is stored apart from Items, and nothing here keeps Total equal
    /// to Items.Count, so code should not assume they match.
    /// </summary>
    public class LayersModel
    {
        private long totalField;

        private System.Collections.Generic.List<LayerItem> itemsField;

        private string eTagField;

        [SerializeAs(Name = "total")]
        public long Total
        {
            get
            {
                return this.totalField;
            }
            set
            {
                this.totalField = value;
            }
        }

        [SerializeAs(Name = "items")]
        public System.Collections.Generic.List<LayerItem> Items
        {
            get
            {
                return this.itemsField;
            }
            set
            {
                this.itemsField = value;
            }
        }

        /// <summary>
        /// This ETag belongs to the container and is separate from the ETag each LayerItem carries.
        /// </summary>
        [SerializeAs(Name = "eTag")]
        public string ETag
        {
            get
            {
                return this.eTagField;
            }
            set
            {
                this.eTagField = value;
            }
        }
    }

    /// <summary>
    /// Describes one layer. The style appears both as an embedded LayerStyle and as a separate
    /// StyleId string, and nothing in this class keeps the two consistent.
    /// </summary>
    public class LayerItem
    {
        private string layerNameField;

        private LayerTemplate templateField;

        private string styleIdField;

        private LayerStyle styleField;

        private string layerTypeField;

        private string fileIdField;

        private string fileVersionIdField;

        private string sourceLayerNameField;

        private string layerCreationStatusField;

        /// <summary>
        /// Backs TemplatePublications. The field and its key are spelled all in lower case, unlike
        /// the camel-case names around them.
        /// </summary>
        private System.Collections.Generic.List<LayerTemplatePublication> templatepublicationsField;

        private System.Collections.Generic.List<LayerWorkspace> workspacesField;

        private string associationRuleField;

        private object isLockedInWorkspacesField;

        private string idField;

        private string eTagField;

        [SerializeAs(Name = "layerName")]
        public string LayerName
        {
            get
            {
                return this.layerNameField;
            }
            set
            {
                this.layerNameField = value;
            }
        }

        [SerializeAs(Name = "template")]
        public LayerTemplate Template
        {
            get
            {
                return this.templateField;
            }
            set
            {
                this.templateField = value;
            }
        }

        [SerializeAs(Name = "styleId")]
        public string StyleId
        {
            get
            {
                return this.styleIdField;
            }
            set
            {
                this.styleIdField = value;
            }
        }

        [SerializeAs(Name = "style")]
        public LayerStyle Style
        {
            get
            {
                return this.styleField;
            }
            set
            {
                this.styleField = value;
            }
        }

        [SerializeAs(Name = "layerType")]
        public string LayerType
        {
            get
            {
                return this.layerTypeField;
            }
            set
            {
                this.layerTypeField = value;
            }
        }

        [SerializeAs(Name = "fileId")]
        public string FileId
        {
            get
            {
                return this.fileIdField;
            }
            set
            {
                this.fileIdField = value;
            }
        }

        [SerializeAs(Name = "fileVersionId")]
        public string FileVersionId
        {
            get
            {
                return this.fileVersionIdField;
            }
            set
            {
                this.fileVersionIdField = value;
            }
        }

        [SerializeAs(Name = "sourceLayerName")]
        public string SourceLayerName
        {
            get
            {
                return this.sourceLayerNameField;
            }
            set
            {
                this.sourceLayerNameField = value;
            }
        }

        [SerializeAs(Name = "layerCreationStatus")]
        public string LayerCreationStatus
        {
            get
            {
                return this.layerCreationStatusField;
            }
            set
            {
                this.layerCreationStatusField = value;
            }
        }

        /// <summary>
        /// The key templatepublications is all lower case, unlike the camel-case keys beside it.
        /// Matching is only guaranteed under this exact spelling.
        /// </summary>
        [SerializeAs(Name = "templatepublications")]
        public System.Collections.Generic.List<LayerTemplatePublication> TemplatePublications
        {
            get
            {
                return this.templatepublicationsField;
            }
            set
            {
                this.templatepublicationsField = value;
            }
        }

        [SerializeAs(Name = "workspaces")]
        public System.Collections.Generic.List<LayerWorkspace> Workspaces
        {
            get
            {
                return this.workspacesField;
            }
            set
            {
                this.workspacesField = value;
            }
        }

        [SerializeAs(Name = "associationRule")]
        public string AssociationRule
        {
            get
            {
                return this.associationRuleField;
            }
            set
            {
                this.associationRuleField = value;
            }
        }

        /// <summary>
        /// Typed as object with an all-lower-case key, so the value keeps whatever form it was
        /// given. Callers must check its runtime type rather than assume a bool or a list.
        /// </summary>
        [SerializeAs(Name = "islockedinworkspaces")]
        public object IsLockedInWorkspaces
        {
            get
            {
                return this.isLockedInWorkspacesField;
            }
            set
            {
                this.isLockedInWorkspacesField = value;
            }
        }

        [SerializeAs(Name = "id")]
        public string Id
        {
            get
            {
                return this.idField;
            }
            set
            {
                this.idField = value;
            }
        }

        /// <summary>
        /// Each item carries its own ETag, distinct from the ETag on the enclosing LayersModel.
        /// </summary>
        [SerializeAs(Name = "eTag")]
        public string ETag
        {
            get
            {
                return this.eTagField;
            }
            set
            {
                this.eTagField = value;
            }
        }
    }

    /// <summary>
    /// Holds two parallel sets of style properties with separate backing fields. The Style-prefixed
    /// set uses camel-case keys such as name and lineColor, while the unprefixed set uses the same
    /// words capitalised, such as Name and LineColor, so each pair differs only by the case of its
    /// key. Colour, weight and opacity values are nullable longs, so an absent value stays null
    /// rather than 0.
    /// </summary>
    public class LayerStyle
    {

        private string styleNameField;

        private string styleImageField;

        private System.Nullable<long> styleLineColorField;

        private string styleLineStyleField;

        private System.Nullable<long> styleLineWeightField;

        private System.Nullable<long> styleFillColorField;

        private System.Nullable<long> styleFillOpacityField;

        private string nameField;

        private string imageField;

        private System.Nullable<long> lineColorField;

        private string lineStyleField;

        private System.Nullable<long> lineWeightField;

        private System.Nullable<long> fillColorField;

        private System.Nullable<long> fillOpacityField;

        /// <summary>
        /// Changing the case of this key would make it identical to the Name property's key,
        /// collapsing two separate properties onto one name.
        /// </summary>
        [SerializeAs(Name = "name")]
        public string StyleName
        {
            get
            {
                return this.styleNameField;
            }
            set
            {
                this.styleNameField = value;
            }
        }

        [SerializeAs(Name = "image")]
        public string StyleImage
        {
            get
            {
                return this.styleImageField;
            }
            set
            {
                this.styleImageField = value;
            }
        }

        [SerializeAs(Name = "lineColor")]
        public System.Nullable<long> StyleLineColor
        {
            get
            {
                return this.styleLineColorField;
            }
            set
            {
                this.styleLineColorField = value;
            }
        }

        [SerializeAs(Name = "lineStyle")]
        public string StyleLineStyle
        {
            get
            {
                return this.styleLineStyleField;
            }
            set
            {
                this.styleLineStyleField = value;
            }
        }

        [SerializeAs(Name = "lineWeight")]
        public System.Nullable<long> StyleLineWeight
        {
            get
            {
                return this.styleLineWeightField;
            }
            set
            {
                this.styleLineWeightField = value;
            }
        }

        [SerializeAs(Name = "fillColor")]
        public System.Nullable<long> StyleFillColor
        {
            get
            {
                return this.styleFillColorField;
            }
            set
            {
                this.styleFillColorField = value;
            }
        }

        [SerializeAs(Name = "fillOpacity")]
        public System.Nullable<long> StyleFillOpacity
        {
            get
            {
                return this.styleFillOpacityField;
            }
            set
            {
                this.styleFillOpacityField = value;
            }
        }

        /// <summary>
        /// Capitalised counterpart of StyleName. The two have separate fields, and nothing copies a
        /// value from one to the other.
        /// </summary>
        [SerializeAs(Name = "Name")]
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

        [SerializeAs(Name = "Image")]
        public string Image
        {
            get
            {
                return this.imageField;
            }
            set
            {
                this.imageField = value;
            }
        }

        [SerializeAs(Name = "LineColor")]
        public System.Nullable<long> LineColor
        {
            get
            {
                return this.lineColorField;
            }
            set
            {
                this.lineColorField = value;
            }
        }

        [SerializeAs(Name = "LineStyle")]
        public string LineStyle
        {
            get
            {
                return this.lineStyleField;
            }
            set
            {
                this.lineStyleField = value;
            }
        }

        [SerializeAs(Name = "LineWeight")]
        public System.Nullable<long> LineWeight
        {
            get
            {
                return this.lineWeightField;
            }
            set
            {
                this.lineWeightField = value;
            }
        }

        [SerializeAs(Name = "FillColor")]
        public System.Nullable<long> FillColor
        {
            get
            {
                return this.fillColorField;
            }
            set
            {
                this.fillColorField = value;
            }
        }

        [SerializeAs(Name = "FillOpacity")]
        public System.Nullable<long> FillOpacity
        {
            get
            {
                return this.fillOpacityField;
            }
            set
            {
                this.fillOpacityField = value;
            }
        }
    }

    /// <summary>
    /// Describes a template using keys that are entirely lower case, such as seriesid and
    /// geometrycolorhexrgb. SeriesId, Version and IsPublished are non-nullable, so a missing value
    /// leaves the type's default, and a false IsPublished cannot be told apart from an absent one.
    /// </summary>
    public class LayerTemplate
    {

        private string idField;

        private System.Guid seriesIdField;

        private long versionField;

        private string templateNameField;

        private string geometryTypeField;

        private string geometryColorHexRgbField;

        private bool isPublishedField;

        [SerializeAs(Name = "id")]
        public string Id
        {
            get
            {
                return this.idField;
            }
            set
            {
                this.idField = value;
            }
        }

        [SerializeAs(Name = "seriesid")]
        public System.Guid SeriesId
        {
            get
            {
                return this.seriesIdField;
            }
            set
            {
                this.seriesIdField = value;
            }
        }

        [SerializeAs(Name = "version")]
        public long Version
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

        [SerializeAs(Name = "templatename")]
        public string TemplateName
        {
            get
            {
                return this.templateNameField;
            }
            set
            {
                this.templateNameField = value;
            }
        }

        [SerializeAs(Name = "geometrytype")]
        public string GeometryType
        {
            get
            {
                return this.geometryTypeField;
            }
            set
            {
                this.geometryTypeField = value;
            }
        }

        /// <summary>
        /// The colour is kept as a string, and its format is not checked or converted here.
        /// </summary>
        [SerializeAs(Name = "geometrycolorhexrgb")]
        public string GeometryColorHexRgb
        {
            get
            {
                return this.geometryColorHexRgbField;
            }
            set
            {
                this.geometryColorHexRgbField = value;
            }
        }

        [SerializeAs(Name = "ispublished")]
        public bool IsPublished
        {
            get
            {
                return this.isPublishedField;
            }
            set
            {
                this.isPublishedField = value;
            }
        }
    }

    /// <summary>
    /// Links a template series and version to a workspace using camel-case keys, unlike
    /// LayerTemplate's all-lower-case ones. TemplateSeriesId is a plain Guid, while
    /// TemplateVersion, PublicationId and IsLocked are nullable, so only those three can show that
    /// no value was given.
    /// </summary>
    public class LayerTemplatePublication
    {

        private string idField;

        private string workspaceIdField;

        private System.Guid templateSeriesIdField;

        private System.Nullable<long> templateVersionField;

        private System.Nullable<System.Guid> publicationIdField;

        private System.Nullable<bool> isLockedField;

        [SerializeAs(Name = "id")]
        public string Id
        {
            get
            {
                return this.idField;
            }
            set
            {
                this.idField = value;
            }
        }

        [SerializeAs(Name = "workspaceId")]
        public string WorkspaceId
        {
            get
            {
                return this.workspaceIdField;
            }
            set
            {
                this.workspaceIdField = value;
            }
        }

        [SerializeAs(Name = "templateSeriesId")]
        public System.Guid TemplateSeriesId
        {
            get
            {
                return this.templateSeriesIdField;
            }
            set
            {
                this.templateSeriesIdField = value;
            }
        }

        /// <summary>
        /// Being nullable, this version can be absent, whereas LayerTemplate.Version is a plain
        /// long that always holds a number.
        /// </summary>
        [SerializeAs(Name = "templateVersion")]
        public System.Nullable<long> TemplateVersion
        {
            get
            {
                return this.templateVersionField;
            }
            set
            {
                this.templateVersionField = value;
            }
        }

        [SerializeAs(Name = "publicationId")]
        public System.Nullable<System.Guid> PublicationId
        {
            get
            {
                return this.publicationIdField;
            }
            set
            {
                this.publicationIdField = value;
            }
        }

        /// <summary>
        /// Has three states: true, false and null. A test such as IsLocked == true treats null as
        /// not locked, while reading .Value on a null throws InvalidOperationException.
        /// </summary>
        [SerializeAs(Name = "isLocked")]
        public System.Nullable<bool> IsLocked
        {
            get
            {
                return this.isLockedField;
            }
            set
            {
                this.isLockedField = value;
            }
        }
    }
}
