/*
 * Converts an STDM configuration file into GIS definition models, then writes those models out as
 * SolvaRix template files. ReadAll deserializes the file and builds one GisProfile per configured
 * profile. Each profile's definitions start with an administrative-unit entity, followed by one
 * definition per configured entity with fields taken from its columns. When a social tenure block
 * exists, a relationship definition is added that links parties and spatial units and puts
 * back-links into those entities. The Create* helpers share CreateGisElementModel, and most fields
 * get their SourceIndex from the list count just before they are appended. WriteSolvarixTemplates
 * reads the GisProfileList that ReadAll filled, so ReadAll must run first; it writes a version 10
 * or version 11 file set per profile and can zip it.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using Brimeto.Solvarix.Storage.Base;
using Brimeto.Solvarix.Storage.Core.Model;
using Brimeto.Solvarix.Storage.Core.Model.Feature;
using Brimeto.Solvarix.Storage.Core.Model.Gis;
using Brimeto.Solvarix.Storage.Core.Model.Layer;
using Brimeto.Solvarix.Storage.Core.Model.Styles;
using Brimeto.Solvarix.Storage.Core.Model.Symbol;
using Brimeto.Solvarix.Storage.Core.Types;
using Brimeto.Solvarix.Storage.Pdt11.PdnWorker;
using Brimeto.Solvarix.Storage.Pdt11.TemplateWorker;
using Brimeto.Solvarix.IDiagnostics;
using Brimeto.Solvarix.IFolderProvider;
using Color = System.Drawing.Color;

namespace Brimeto.Solvarix.Storage.STDM
{
    public partial class StdmTemplateWorker : GisFileWorkerBase
    {
        /// <summary>
        /// Serves as both Name and Label of the administrative entity built for each profile. It is
        /// also the RelationsTo target of that entity's parent_id field and of every
        /// ADMIN_SPATIAL_UNIT column.
        /// </summary>
        private readonly string _adminSpaUnitSetEntityName = "admin_spatial_unit_set";
        /// <summary>
        /// Display column shown by ADMIN_SPATIAL_UNIT relations; it is also the name of the text
        /// field InitializeAdminEntity adds, so the two must stay equal.
        /// </summary>
        private readonly string _diplayCol = ("name");
        private readonly IDiagnostics.IDiagnostics _diagnostics;
        private readonly IFolderProvider.IFolderProvider _folderProvider;
        /// <summary>
        /// Key of the administrative entity: the name of its auto-increment field and the
        /// RelationIndexName used by parent_id and by ADMIN_SPATIAL_UNIT relations.
        /// </summary>
        private readonly string _id = ("id");
        private readonly string _stdmConfigurationFilePath;
        /// <summary>
        /// Filled by ReadAll, with one entry per configuration profile, and read by
        /// WriteSolvarixTemplates. It is public and mutable, so callers can also change it between
        /// the two calls.
        /// </summary>
        public List<GisProfile> GisProfileList = new List<GisProfile>();
        /// <summary>
        /// Only stores its arguments; the configuration file is not opened until ReadAll runs.
        /// </summary>
        public StdmTemplateWorker(IDiagnostics.IDiagnostics diagnostics, IFolderProvider.IFolderProvider folderProvider, string stdmConfigurationFilePath)
        {
            _diagnostics = diagnostics;
            _folderProvider = folderProvider;
            _stdmConfigurationFilePath = stdmConfigurationFilePath;
        }
        #region "Generate Gis models from STDM configuration"

        /// <summary>
        /// Rebuilds GisProfileList from scratch on every call. It returns false, with the list left
        /// empty, when deserialization throws or yields null. Only the Deserialize call is guarded,
        /// so exceptions raised while building the models reach the caller, and any profiles built
        /// before the exception stay in the list.
        /// </summary>
        public bool ReadAll()
        {
            //Clear Gis profile list
            GisProfileList.Clear();

            //Read STDM configuration
            StdmConfigurationReader stdmConfigurationReader = new StdmConfigurationReader();
            StdmConfigurationModel stdmModelProfile = null;
            try
            {
                stdmModelProfile = stdmConfigurationReader.Deserialize(_stdmConfigurationFilePath);
            }
            catch { return false; }

            // A null model is treated like a failed read.
            if (stdmModelProfile == null) return false;

            // Each STDM profile becomes one GisProfile, added to the list before its definitions
            // are built; the same object is then filled below. The administrative entity is always
            // the profile's first definition.
            foreach (Profile profile in stdmModelProfile.Profile)
            {
                var tempProfile = profile;
                var gisProfileNew = new GisProfile();
                gisProfileNew.GisProfileName = tempProfile.Name;
                GisProfileList.Add(gisProfileNew);
                var gisDefinitionModelList = gisProfileNew.GisDefinitionModel;

                //Add new administrative entity
                InitializeAdminEntity(gisDefinitionModelList);

                //Generate GisModel
                foreach (Entity item in tempProfile.Entity)
                {
                    var tempItem = item;

                    //new gis model instance
                    var pageNo = 1;
                    // Every entity starts as non spatial. AddColumnFields switches it to area
                    // group when one of its columns has type GEOMETRY, and that switch decides the
                    // branch below that adds area and perimeter.
                    GisDefinitionModel gisModel = new GisDefinitionModel
                    {
                        Origin = "SolvaRix Format",
                        Name = tempItem.Name,
                        Label = tempItem.ShortName,
                        GeometryType = "non spatial",
                        DefinitionElementModelList = new List<GisDefinitionElementModel>()
                    };
                    // Standard fields go in first, so the column fields appended after them get
                    // SourceIndex values that follow on.
                    AddStandardFields(gisModel);
                    gisDefinitionModelList.Add(gisModel);
                    // Page properties hold one page per ;-separated block, each block a
                    // ^-separated list of key =value pairs. This default describes only page 1,
                    // titled with the entity's short name.
                    gisModel.PageProperties = "PageNo =1^PageTitle =" + gisModel.Label + "^TabText =" + gisModel.Label + "^PageCol =-2894893";

                    //add attributes from the entity columns
                    AddColumnFields(gisModel, tempProfile, tempItem.Columns.Column, pageNo);

                    // A documents page is added only when the entity names a document type lookup.
                    // pageNo becomes 2 even if no value list of that name is found, and the area
                    // and perimeter fields below then carry page 2.
                    if (!string.IsNullOrEmpty(tempItem.DocumentTypeLookup))
                    {
                        //add documents page
                        pageNo++;
                        // The value list is matched by exact, case-sensitive name.
                        var valueList = tempProfile.ValueLists.ValueList.FirstOrDefault(a => a.Name.Equals(tempItem.DocumentTypeLookup));
                        if (valueList != null)
                        {
                            // Each code value becomes a photo field named after that value, all on
                            // page 2. For example, values A and B on an entity that already has 7
                            // fields take SourceIndex 7 and 8.
                            foreach (var codeValue in valueList.CodeValue)
                            {
                                //add photo lookup
                                GisDefinitionStringElementModel gisStr_PublicPlace = new GisDefinitionStringElementModel
                                {
                                    Name = codeValue.Value,
                                    AllowMultipleImages = true,
                                    GisType = "photo",
                                    SystemType = typeof(string),
                                    SourceIndex = gisModel.DefinitionElementModelList.Count,
                                    PageNumber = pageNo
                                };
                                gisModel.DefinitionElementModelList.Add(gisStr_PublicPlace);
                            }
                            // Replaces the one-page default with two pages, the second titled
                            // Documents, but only when the value list was found.
                            gisModel.PageProperties = "PageNo =1^PageTitle =" + gisModel.Label + "^TabText =" + gisModel.Label + "^PageCol =-2894893;PageNo =2^PageTitle =Documents^TabText =Default^PageCol =-2894893";
                        }
                    }

                    //add attributes defintion based on geometry type
                    if (string.Equals(gisModel.GeometryType, "non spatial", StringComparison.InvariantCultureIgnoreCase))
                    {
                        //don't have area,perimeter for non spatial entities
                        AppendGisRank(gisModel);
                    }
                    else
                    {
                        // Reached only for entities that had a GEOMETRY column. The generated,
                        // read-only area field takes the current pageNo: 1, or 2 once a document
                        // type lookup is set.
                        var gisDoubleAre = new GisDefinitionStringElementModel
                        {
                            Name = "area",
                            LabelName = "Area",
                            AllowMultipleImages = true,
                            GisType = "SolvaRix Generated",
                            AdvancedType = "auto area",
                            SystemType = typeof(string),
                            SourceIndex = gisModel.DefinitionElementModelList.Count,
                            PageNumber = pageNo,
                            ReadOnly = true
                        };

                        // A configured column named "area" (case-insensitive) is removed, so only
                        // the generated area field keeps that name. The fields after it, the new
                        // area field among them, then move up one place, so each SourceIndex stays
                        // its field's position.
                        var tmp = gisModel.DefinitionElementModelList.FirstOrDefault(a => string.Equals(a.Name, gisDoubleAre.Name, StringComparison.InvariantCultureIgnoreCase));
                        if (tmp != null) gisModel.DefinitionElementModelList.Remove(tmp);
                        gisModel.DefinitionElementModelList.Add(gisDoubleAre);
                        // Example: fields at positions 0 to 5 with a configured area at 3, and the
                        // new area created with SourceIndex 6. Removing the old area leaves 0, 1,
                        // 2, 4, 5, and appending gives 0, 1, 2, 4, 5, 6. The shift turns 4, 5 and
                        // 6 into 3, 4 and 5.
                        if (tmp != null) gisModel.DefinitionElementModelList.Where(a => a.SourceIndex > tmp.SourceIndex).ToList().ForEach(a => a.SourceIndex--);

                        // Created after area is appended, so its SourceIndex is already its
                        // position. Unlike area, it is not read-only.
                        var gisDoublePerim = new GisDefinitionStringElementModel
                        {
                            Name = "perimeter",
                            LabelName = "Perimeter",
                            AllowMultipleImages = true,
                            GisType = "SolvaRix Generated",
                            AdvancedType = "auto perimeter",
                            SystemType = typeof(string),
                            SourceIndex = gisModel.DefinitionElementModelList.Count,
                            PageNumber = pageNo
                        };
                        gisModel.DefinitionElementModelList.Add(gisDoublePerim);
                        // Ranks are assigned last so that area and perimeter are counted; the
                        // non-spatial branch above runs the same call without them.
                        AppendGisRank(gisModel);
                    }
                }

                // Social tenure is handled after the entity loop because the lookups below search
                // the definitions already built for this profile.
                if (tempProfile.SocialTenure != null)
                {
                    // First two characters of the profile name, lowercased, plus an underscore,
                    // used as a prefix: profile Basic gives ba_social_tenure_relationship. A
                    // profile name shorter than two characters makes Substring throw.
                    var definitionNameSuffix = string.Concat(tempProfile.Name.Substring(0, 2).ToLower(), "_");

                    //STR relation entity
                    var pageNo = 1;
                    var gisDefinitionElementModelRel = new GisDefinitionModel
                    {
                        Origin = "SolvaRix Format",
                        Name = string.Concat(definitionNameSuffix, "social_tenure_relationship"),
                        Label = "Social Tenure Relationship",
                        GeometryType = "non spatial",
                        DefinitionElementModelList = new List<GisDefinitionElementModel>()
                    };
                    // Added to the profile before its fields; the object is shared, so fields
                    // added later still appear in the profile.
                    gisProfileNew.GisDefinitionModel.Add(gisDefinitionElementModelRel);
                    AddStandardFields(gisDefinitionElementModelRel);

                    // Selection starts empty and stays so unless the tenure block names a tenure
                    // type list.
                    var gisListExtTenureType = new GisDefinitionStringExtListElementModel
                    {
                        Name = "Tenure_Type",
                        LabelName = "Tenure Type",
                        Compulsory = true,
                        SystemType = typeof(string),
                        GisType = "ExtListBox",
                        SourceIndex = gisDefinitionElementModelRel.DefinitionElementModelList.Count,
                        PageNumber = pageNo,
                        Selection = new Dictionary<string, string>(),
                        LimitToList = true,
                        AllowMultiSelect = false,
                        ShowValueAndDescription = ListExtDisplayValueType.ValueOnly
                    };
                    if (!string.IsNullOrEmpty(tempProfile.SocialTenure.TenureTypeList))
                    {
                        // The named list must exist among the profile's value lists. Its values
                        // are keyed 1, 2, 3 in list order and commas become hyphens, so values
                        // Freehold and "Lease, long" give {1: Freehold, 2: Lease- long}.
                        var valueList = tempProfile.ValueLists.ValueList.FirstOrDefault(a => a.Name.Equals(tempProfile.SocialTenure.TenureTypeList));
                        var valueTenureType = new Dictionary<string, string>();
                        var index = 1;
                        foreach (var codeValue in valueList.CodeValue)
                        {
                            valueTenureType.Add(index.ToString(), codeValue.Value.Replace(",", "-"));
                            index++;
                        }
                        gisListExtTenureType.Selection = valueTenureType;
                    }
                    gisDefinitionElementModelRel.DefinitionElementModelList.Add(gisListExtTenureType);

                    // Party may name several entities by ShortName, separated by commas. The parts
                    // are not trimmed, so a space after a comma stays at the start of the next
                    // ShortName.
                    var strPersonEntity = tempProfile.SocialTenure.Party.Split(',');
                    // The relationship keeps the whole unsplit Party string as its name, while the
                    // loop below adds each matched entity's full Name to RelationsTo.
                    var gisRelation = new GisDefinitionRelationshipElementModel
                    {
                        Name = tempProfile.SocialTenure.Party,
                        Compulsory = true,
                        SystemType = typeof(string),
                        GisType = "relationship",
                        RelationType = RelationshipType._0__1,
                        RelationDisplayColumns = new List<string> { "last_name", "first_name" },
                        RelationIndexName = "SolvaRix_Guid",
                        SourceIndex = gisDefinitionElementModelRel.DefinitionElementModelList.Count,
                        PageNumber = pageNo
                    };
                    // Added before the loop fills RelationsTo; the field object is shared, so the
                    // names added below still reach it.
                    gisDefinitionElementModelRel.DefinitionElementModelList.Add(gisRelation);
                    foreach (var entity in strPersonEntity)
                    {
                        //add new gis model
                        var gisModelTmp = tempProfile.Entity.FirstOrDefault(a => a.ShortName.Equals(entity));
                        // Each party ShortName must match an entity of the profile, whose built
                        // definition is then found by its full Name. SetRelatedGisProperty gives
                        // that definition a back-link to this relationship on page 2 and moves its
                        // later fields one page on.
                        var gisPerson = gisProfileNew.GisDefinitionModel.FirstOrDefault(a => string.Equals(a.Name, gisModelTmp.Name));
                        gisRelation.RelationsTo.Add(gisModelTmp.Name);
                        SetRelatedGisProperty(gisPerson, gisDefinitionElementModelRel.Name, gisDefinitionElementModelRel.Label, false, 2);
                    }

                    // Tenure share is a compulsory decimal limited to 0 through 100 with two
                    // decimal places.
                    var gisDoubleDecimalPlaces = new GisDefinitionDecimalElementModel
                    {
                        Name = "tenure_share",
                        LabelName = "Tenure share",
                        Compulsory = true,
                        RangeFrom = 0,
                        RangeTo = 100,
                        SystemType = typeof(double),
                        DecimalPlaces = 2,
                        SourceIndex = gisDefinitionElementModelRel.DefinitionElementModelList.Count,
                        PageNumber = pageNo
                    };
                    gisDefinitionElementModelRel.DefinitionElementModelList.Add(gisDoubleDecimalPlaces);

                    //end date
                    var gisDateEnd = new GisDefinitionDateTimeElementModel
                    {
                        Name = "End",
                        LabelName = "Validity End",
                        Compulsory = true,
                        RangeFrom = tempProfile.SocialTenure.Validity?.End?.Minimum != null ? Convert.ToDateTime(tempProfile.SocialTenure.Validity.End.Minimum) : (DateTime?)null,
                        RangeTo = tempProfile.SocialTenure.Validity?.End?.Maximum != null ? Convert.ToDateTime(tempProfile.SocialTenure.Validity.End.Maximum) : (DateTime?)null,
                        SystemType = typeof(DateTime),
                        DateTimeFormat = "yyyy-MM-dd",
                        SourceIndex = gisDefinitionElementModelRel.DefinitionElementModelList.Count,
                        PageNumber = pageNo
                    };
                    // Each Validity End bound above is set only when the configuration supplies
                    // it, and it is parsed by Convert.ToDateTime under the current culture; a
                    // missing bound leaves that side open.
                    gisDefinitionElementModelRel.DefinitionElementModelList.Add(gisDateEnd);

                    // Spatial units follow the party pattern: comma-separated ShortNames, the raw
                    // string as the relationship name, and a page-2 back-link in each matched
                    // entity. No display columns are set here, unlike for the party relation.
                    var strSpatialUnitEntity = tempProfile.SocialTenure.SpatialUnit.Split(',');
                    var gisSpatRelation = new GisDefinitionRelationshipElementModel
                    {
                        Name = tempProfile.SocialTenure.SpatialUnit,
                        Compulsory = true,
                        SystemType = typeof(string),
                        GisType = "relationship",
                        RelationType = RelationshipType._0__1,
                        RelationIndexName = "SolvaRix_Guid",
                        SourceIndex = gisDefinitionElementModelRel.DefinitionElementModelList.Count,
                        PageNumber = pageNo
                    };
                    //Add new gis
                    gisDefinitionElementModelRel.DefinitionElementModelList.Add(gisSpatRelation);
                    foreach (var entity in strSpatialUnitEntity)
                    {
                        //add new gis model
                        var gisModelTmpSpat = tempProfile.Entity.FirstOrDefault(a => a.ShortName.Equals(entity));
                        var gisSpatialUnit = gisProfileNew.GisDefinitionModel.FirstOrDefault(a => string.Equals(a.Name, gisModelTmpSpat.Name));
                        // Each spatial unit ShortName must match an entity whose definition has
                        // already been built; otherwise gisModelTmpSpat is null here.
                        gisSpatRelation.RelationsTo.Add(gisModelTmpSpat.Name);
                        SetRelatedGisProperty(gisSpatialUnit, gisDefinitionElementModelRel.Name, gisDefinitionElementModelRel.Label, false, 2);
                    }

                    //Add custom attributes
                    var tenureEntity = tempProfile.Entity.FirstOrDefault(a => a.ShortName.Equals(tempProfile.SocialTenure.CustomAttributes.TenureEntity.Entity));
                    // Links to the entity whose ShortName is given as the custom attributes'
                    // tenure entity; unlike the fields above, this one is not compulsory. The
                    // custom attributes block and that entity must both be present.
                    var gisRelationCustomAtt = new GisDefinitionRelationshipElementModel
                    {
                        Name = "Custom_Attributes",
                        LabelName = "Custom Attributes",
                        SystemType = typeof(string),
                        GisType = "relationship",
                        RelationType = RelationshipType._0__1,
                        RelationIndexName = "SolvaRix_Guid",
                        SourceIndex = gisDefinitionElementModelRel.DefinitionElementModelList.Count,
                        PageNumber = pageNo
                    };
                    gisRelationCustomAtt.RelationsTo.Add(tenureEntity.Name);
                    gisDefinitionElementModelRel.DefinitionElementModelList.Add(gisRelationCustomAtt);

                    // Documents page: a single General photo field on page 2, matching the second
                    // page described by PageProperties below.
                    pageNo = pageNo + 1;
                    var gisStr_PublicPlace = new GisDefinitionStringElementModel
                    {
                        Name = "General",
                        AllowMultipleImages = true,
                        GisType = "photo",
                        SystemType = typeof(string),
                        SourceIndex = gisDefinitionElementModelRel.DefinitionElementModelList.Count,
                        PageNumber = pageNo
                    };
                    gisDefinitionElementModelRel.DefinitionElementModelList.Add(gisStr_PublicPlace);
                    gisDefinitionElementModelRel.PageProperties = "PageNo =1^PageTitle =Social Tenure^TabText =Default^PageCol =-2894893;PageNo =2^PageTitle =Documents^TabText =Default^PageCol =-2894893";

                    //add rank and update pageNumber
                    AppendGisRank(gisDefinitionElementModelRel);
                }
            }
            // Also true when the configuration has no profiles, which leaves GisProfileList empty.
            return true;
        }

        /// <summary>
        /// Builds a non spatial hierarchy of administrative units: an auto-increment id, a
        /// parent_id that relates back to this same entity by id (default 0), then name and code
        /// text fields, all on page 1. The Columns carry no Minimum or Maximum, so
        /// CreateGisStringElementModel gives name and code MaxLength 0 and Compulsory false,
        /// because Convert.ToInt32 of null is 0.
        /// </summary>
        private void InitializeAdminEntity(List<GisDefinitionModel> gisDefinitionModelList)
        {
            var gisAdmUnit = new GisDefinitionModel
            {
                Origin = "SolvaRix Format",
                Name = _adminSpaUnitSetEntityName,
                Label = _adminSpaUnitSetEntityName,
                GeometryType = "non spatial",
                DefinitionElementModelList = new List<GisDefinitionElementModel>()
            };
            gisDefinitionModelList.Add(gisAdmUnit);
            AddStandardFields(gisAdmUnit);

            var gisStr_ID = CreateGisAutoIncrementElementModel(new Column()
            {
                Name = _id,
                Description = "ID",
                Mandatory = true
            }, 1);
            // The Create helpers leave SourceIndex unset, so each field gets the list count just
            // before it is added.
            gisStr_ID.SourceIndex = gisAdmUnit.DefinitionElementModelList.Count;
            gisAdmUnit.DefinitionElementModelList.Add(gisStr_ID);

            var gisRelation = CreateGisElementModel<GisDefinitionRelationshipElementModel>(new Column()
            {
                Name = "parent_id",
                Description = "Parent ID"
            }, 1);
            // Overrides the defaults from CreateGisElementModel: parent_id points at this same
            // entity through its id and displays the id value.
            gisRelation.SystemType = typeof(string);
            gisRelation.GisType = "relationship";
            gisRelation.RelationsTo.Add(_adminSpaUnitSetEntityName);
            gisRelation.RelationType = RelationshipType._0__1;
            gisRelation.RelationIndexName = _id;
            gisRelation.RelationDisplayColumns.Add(_id);
            gisRelation.DefaultTo = "0";
            gisRelation.SourceIndex = gisAdmUnit.DefinitionElementModelList.Count;
            gisAdmUnit.DefinitionElementModelList.Add(gisRelation);

            var gisStr_Name = CreateGisStringElementModel(new Column()
            {
                Name = _diplayCol,
                Description = "Name"
            }, 1);
            gisStr_Name.SourceIndex = gisAdmUnit.DefinitionElementModelList.Count;
            gisAdmUnit.DefinitionElementModelList.Add(gisStr_Name);

            var gisStr_Code = CreateGisStringElementModel(new Column()
            {
                Name = "code",
                Description = "Code"
            }, 1);
            gisStr_Code.SourceIndex = gisAdmUnit.DefinitionElementModelList.Count;
            gisAdmUnit.DefinitionElementModelList.Add(gisStr_Code);
        }

        /// <summary>
        /// Numbers the displayed fields 1, 2, 3 in list order and leaves the Rank of DoNotDisplay
        /// fields untouched. With fields A, hidden B and C, A gets 1 and C gets 2. It must run
        /// again after any insertion, because positions shift.
        /// </summary>
        private void AppendGisRank(GisDefinitionModel gisModel)
        {
            var rank = 1;
            foreach (var tmpDefinition in gisModel.DefinitionElementModelList)
            {
                if (tmpDefinition.DoNotDisplay) continue;
                tmpDefinition.Rank = rank;
                rank += 1;
            }
        }

        /// <summary>
        /// Adds to an existing entity definition a compulsory-or-not query relationship named name
        /// plus Relation, pointing back at the definition called name with a one-to-many type. It
        /// goes in front of the first field already on pageNo, and that field and everything after
        /// it move one page on. Example with pageNo 2: an entity with photo fields on page 2 gets
        /// the relationship on page 2, and its photos move to page 3.
        /// </summary>
        private void SetRelatedGisProperty(GisDefinitionModel gisModelEntity, string name, string label, bool compulsory, int pageNo)
        {
            var gisRelationship = new GisDefinitionRelationshipElementModel
            {
                Name = string.Concat(name, "Relation"),
                LabelName = label,
                Compulsory = compulsory,
                SystemType = typeof(string),
                GisType = "relationship",
                RelationType = RelationshipType._0__n,
                IsQuery = true,
                RelationIndexName = "SolvaRix_Guid",
                SourceIndex = gisModelEntity.DefinitionElementModelList.Count,
                PageNumber = pageNo
            };
            gisRelationship.RelationsTo.Add(name);

            // Only the first field on the target page is looked for; when there is none, the
            // relationship is appended and no pages move.
            var existingPageElement =
                gisModelEntity.DefinitionElementModelList.FirstOrDefault(
                    a => a.PageNumber == pageNo);

            if (existingPageElement != null)
            {
                //insert before defined
                var insertPosition = gisModelEntity.DefinitionElementModelList.IndexOf(existingPageElement);
                if (insertPosition > -1)
                {
                    gisModelEntity.DefinitionElementModelList.Insert(insertPosition, gisRelationship);
                }
                else
                {
                    gisModelEntity.DefinitionElementModelList.Add(gisRelationship);
                }
            }
            else
            {
                gisModelEntity.DefinitionElementModelList.Add(gisRelationship);
            }

            //move following definitions to the next page
            if (existingPageElement != null)
            {
                // The scan starts at existingPageElement, which now sits just after the inserted
                // relationship. The relationship therefore keeps pageNo, while that element and
                // every later field gain one page.
                var controlIdx = false;
                foreach (var gisDefinitionModel in gisModelEntity.DefinitionElementModelList)
                {
                    if (gisDefinitionModel == existingPageElement) controlIdx = true;
                    if (!controlIdx) continue;
                    if (gisDefinitionModel == null) continue;
                    var tmpElement = gisDefinitionModel;
                    tmpElement.PageNumber = tmpElement.PageNumber + 1;
                }
            }
            // Always writes three pages, titled with the entity label, the related definition's
            // name and Documents, replacing whatever page properties the entity had.
            gisModelEntity.PageProperties = "PageNo =1^PageTitle =" + gisModelEntity.Label + "^TabText =" + gisModelEntity.Label + "^PageCol =-2894893;PageNo =2^PageTitle =" + name + "^TabText =Default^PageCol =-2894893;PageNo =3^PageTitle =Documents^TabText =Default^PageCol =-2894893";
            // Ranks are recomputed because the inserted relationship changes the order of
            // displayed fields.
            AppendGisRank(gisModelEntity);
        }

        /// <summary>
        /// Maps each STDM column to at most one field by its TYPEINFO, appending in column order
        /// with SourceIndex equal to the list count at that moment. GEOMETRY adds no field and only
        /// marks the definition as spatial. A FOREIGN_KEY column whose relation cannot be resolved
        /// adds nothing.
        /// </summary>
        private void AddColumnFields(GisDefinitionModel gisModel, Profile profile, List<Column> stdmColumns, int pageNo)
        {
            foreach (var stdmColumn in stdmColumns)
            {
                var stdmCol = stdmColumn;
                // TYPEINFO is matched exactly, so any other spelling or casing falls through the
                // switch and adds no field.
                switch (stdmColumn.TYPEINFO)
                {
                    case "VARCHAR":
                        {
                            var gisStr = CreateGisStringElementModel(stdmCol, pageNo);
                            gisStr.SourceIndex = gisModel.DefinitionElementModelList.Count;
                            gisModel.DefinitionElementModelList.Add(gisStr);
                        }
                        break;
                    case "SERIAL":
                        //numerical
                        {
                            var gisNum = CreateGisLongElementModel(stdmCol, pageNo);
                            // SERIAL columns become hidden integer fields without auto-increment,
                            // unlike AUTO_GENERATED below.
                            gisNum.Hidden = true;
                            gisNum.SourceIndex = gisModel.DefinitionElementModelList.Count;
                            gisModel.DefinitionElementModelList.Add(gisNum);
                        }
                        break;
                    case "MULTIPLE_SELECT":
                        {
                            //list ext
                            var gisListExt = CreateGisMultipleSelectElementModel(stdmCol, pageNo, profile);
                            gisListExt.SourceIndex = gisModel.DefinitionElementModelList.Count;
                            gisModel.DefinitionElementModelList.Add(gisListExt);
                        }
                        break;
                    case "LOOKUP":
                        {
                            //list ext
                            var gisLookup = CreateGisStringExtListElementModel(stdmCol, pageNo, profile);
                            gisLookup.SourceIndex = gisModel.DefinitionElementModelList.Count;
                            gisModel.DefinitionElementModelList.Add(gisLookup);
                        }
                        break;
                    case "GEOMETRY":
                        // Several GEOMETRY columns have the same effect as one; the type only
                        // decides whether ReadAll later adds area and perimeter.
                        gisModel.GeometryType = "area group";
                        break;
                    case "DATE":
                        //date
                        {
                            var gisDate = CreateGisDateElementModel(stdmCol, pageNo);
                            gisDate.SourceIndex = gisModel.DefinitionElementModelList.Count;
                            gisModel.DefinitionElementModelList.Add(gisDate);
                        }
                        break;
                    case "DOUBLE":
                        //double
                        {
                            var gisDouble = CreateGisDecimalElementModel(stdmCol, pageNo);
                            gisDouble.SourceIndex = gisModel.DefinitionElementModelList.Count;
                            gisModel.DefinitionElementModelList.Add(gisDouble);
                        }
                        break;
                    case "AUTO_GENERATED":
                        {
                            var gisAuto = CreateGisAutoIncrementElementModel(stdmCol, pageNo);
                            gisAuto.SourceIndex = gisModel.DefinitionElementModelList.Count;
                            gisAuto.Hidden = true;
                            gisModel.DefinitionElementModelList.Add(gisAuto);
                        }
                        break;
                    case "FOREIGN_KEY":
                        {
                            //string relation hold all FOREIGN_KEY info
                            var gisRelation = CreateGisRelationshipElementModelForForeignKey(stdmCol, pageNo, profile);
                            // Inside the switch, continue moves to the next column of the foreach,
                            // skipping the add when the relation name or its parent entity is not
                            // found.
                            if (gisRelation == null) continue;
                            gisRelation.SourceIndex = gisModel.DefinitionElementModelList.Count;
                            gisModel.DefinitionElementModelList.Add(gisRelation);
                        }
                        break;
                    case "ADMIN_SPATIAL_UNIT":
                        {
                            //relation with admin space unit
                            var gisAdminRelation = CreateGisRelationshipElementModelForAdminUnitKey(stdmCol, pageNo);
                            if (gisAdminRelation == null) continue;
                            gisAdminRelation.SourceIndex = gisModel.DefinitionElementModelList.Count;
                            //Add new gis
                            gisModel.DefinitionElementModelList.Add(gisAdminRelation);
                        }
                        break;
                }

            }
        }

        /// <summary>
        /// Resolves the column's relation by name, then the parent entity by ShortName. The field
        /// is renamed to the parent's ShortName and links to the parent's full Name through
        /// SolvaRix_Guid.
        /// </summary>
        private GisDefinitionRelationshipElementModel CreateGisRelationshipElementModelForForeignKey(Column stdmColumn, int pageNo, Profile profile)
        {
            // Defaults from the column are set first; the name is replaced only after both lookups
            // succeed, and a failed lookup drops the object by returning null.
            var newGisRelation = CreateGisElementModel<GisDefinitionRelationshipElementModel>(stdmColumn, pageNo);
            newGisRelation.SystemType = typeof(string);
            newGisRelation.GisType = "relationship";

            // Relation names and the parent ShortName are compared exactly and case-sensitively.
            var asso = profile.Relations.EntityRelation.FirstOrDefault(a => a.Name.Equals(stdmColumn.Relation.Name));
            if (asso == null) return null;
            //find parent
            var parentEntity = profile.Entity.FirstOrDefault(a => a.ShortName.Equals(asso.Parent));
            if (parentEntity == null) return null;
            // The field name becomes the parent's ShortName, replacing the column's own name.
            newGisRelation.Name = parentEntity.ShortName;
            newGisRelation.RelationsTo.Add(parentEntity.Name);
            newGisRelation.RelationType = RelationshipType._0__1;
            newGisRelation.RelationIndexName = "SolvaRix_Guid";
            // DisplayColumns is split on commas without trimming: "first_name,last_name" gives two
            // entries in that order.
            newGisRelation.RelationDisplayColumns = asso.DisplayColumns.Split(',').ToList();

            return newGisRelation;
        }

        /// <summary>
        /// Points an ADMIN_SPATIAL_UNIT column at the administrative entity built by
        /// InitializeAdminEntity, matching on its id and showing its name column.
        /// </summary>
        private GisDefinitionRelationshipElementModel CreateGisRelationshipElementModelForAdminUnitKey(Column stdmColumn, int pageNo)
        {
            var newGisRelation = CreateGisElementModel<GisDefinitionRelationshipElementModel>(stdmColumn, pageNo);

            newGisRelation.SystemType = typeof(string);
            newGisRelation.GisType = "relationship";
            newGisRelation.RelationsTo.Add(_adminSpaUnitSetEntityName);
            newGisRelation.RelationType = RelationshipType._0__1;
            newGisRelation.RelationIndexName = _id;
            newGisRelation.RelationDisplayColumns.Add(_diplayCol);
            return newGisRelation;
        }
        /// <summary>
        /// Built on the long model, so SystemType is int; the field is read-only with
        /// auto-increment starting at 1. Used for AUTO_GENERATED columns and for the administrative
        /// id.
        /// </summary>
        private GisDefinitionLongElementModel CreateGisAutoIncrementElementModel(Column stdmColumn, int pageNo)
        {
            var newGisLong = CreateGisLongElementModel(stdmColumn, pageNo);
            newGisLong.ReadOnly = true;
            newGisLong.AutoIncrement = true;
            newGisLong.AutoIncrementSeed = 1;
            return newGisLong;
        }

        private GisDefinitionDecimalElementModel CreateGisDecimalElementModel(Column stdmColumn, int pageNo)
        {
            var newGisDouble = CreateGisElementModel<GisDefinitionDecimalElementModel>(stdmColumn, pageNo);
            newGisDouble.SystemType = typeof(double);
            if (!string.IsNullOrEmpty(stdmColumn.Minimum))
                newGisDouble.RangeFrom = Convert.ToDouble(stdmColumn.Minimum);
            if (!string.IsNullOrEmpty(stdmColumn.Maximum))
                newGisDouble.RangeTo = Convert.ToDouble(stdmColumn.Maximum);
            return newGisDouble;
        }

        private GisDefinitionDateTimeElementModel CreateGisDateElementModel(Column stdmColumn, int pageNo)
        {
            // Uses the same yyyy-MM-dd format as the tenure end date; no range is read from the
            // column.
            var newGisDate = CreateGisElementModel<GisDefinitionDateTimeElementModel>(stdmColumn, pageNo);
            newGisDate.SystemType = typeof(DateTime);
            newGisDate.DateTimeFormat = "yyyy-MM-dd";
            return newGisDate;
        }

        /// <summary>
        /// A LOOKUP column without a relation name gets an empty single-choice list. Otherwise the
        /// relation's Parent names a value list, not an entity, and that list's values are keyed 1,
        /// 2, 3 with commas turned into hyphens, as for tenure types. Both the relation and the
        /// list must exist.
        /// </summary>
        private GisDefinitionStringExtListElementModel CreateGisStringExtListElementModel(Column stdmColumn, int pageNo, Profile stdmProfile)
        {
            var gisListExt = CreateGisElementModel<GisDefinitionStringExtListElementModel>(stdmColumn, pageNo);
            gisListExt.SystemType = typeof(string);
            gisListExt.Selection = new Dictionary<string, string>();
            gisListExt.LimitToList = true;
            gisListExt.AllowMultiSelect = false;
            gisListExt.ShowValueAndDescription = ListExtDisplayValueType.ValueOnly;

            if (string.IsNullOrEmpty(stdmColumn.Relation?.Name)) return gisListExt;

            var asso = stdmProfile.Relations.EntityRelation.FirstOrDefault(a => a.Name.Equals(stdmColumn.Relation.Name));
            var valueList = stdmProfile.ValueLists.ValueList.FirstOrDefault(a => a.Name.Equals(asso.Parent));
            var valueTenureType = new Dictionary<string, string>();
            var index = 1;
            foreach (var codeValue in valueList.CodeValue)
            {
                valueTenureType.Add(index.ToString(), codeValue.Value.Replace(",", "-"));
                index++;
            }
            gisListExt.Selection = valueTenureType;

            return gisListExt;
        }

        private GisDefinitionLongElementModel CreateGisLongElementModel(Column stdmColumn, int pageNo)
        {
            var newGisLong = CreateGisElementModel<GisDefinitionLongElementModel>(stdmColumn, pageNo);
            newGisLong.SystemType = typeof(int);
            return newGisLong;
        }
        /// <summary>
        /// MaxLength and Compulsory come from the column's Maximum and Minimum, replacing the
        /// Mandatory flag set by CreateGisElementModel. Minimum 1 gives a compulsory field, while
        /// Minimum 0 or null gives a non-compulsory one even if Mandatory is true. Convert.ToInt32
        /// turns null into 0 but throws on empty or non-numeric text.
        /// </summary>
        private GisDefinitionStringElementModel CreateGisStringElementModel(Column stdmColumn, int pageNo)
        {
            var gisStr = CreateGisElementModel<GisDefinitionStringElementModel>(stdmColumn, pageNo);
            gisStr.SystemType = typeof(string);
            gisStr.MaxLength = Convert.ToInt32(stdmColumn.Maximum);
            gisStr.Compulsory = Convert.ToInt32(stdmColumn.Minimum) > 0;
            return gisStr;
        }

        /// <summary>
        /// Sets what every field shares: name and label from the column's Name and Description,
        /// Compulsory from Mandatory, the page number, and string as a default SystemType that
        /// typed callers overwrite.
        /// </summary>
        private T CreateGisElementModel<T>(Column stdmColumn, int pageNo) where T : GisDefinitionElementModel, new()
        {
            var gisModel = new T();
            gisModel.Name = stdmColumn.Name;
            gisModel.LabelName = stdmColumn.Description;
            gisModel.Compulsory = stdmColumn.Mandatory;
            gisModel.SystemType = typeof(string);
            gisModel.PageNumber = pageNo;
            return gisModel;
        }
        #endregion

        #region "Writing GisModel to solvarix templates"

        /// <summary>
        /// For each profile, always writes the gis_ schema and the symbol_ file, then either the
        /// version 11 set (lsgpl_, features_ and a lookup) or, with model10, the version 10 set
        /// (layer_, codes_ and a lookup). Only definitions whose GeometryType is not non spatial
        /// become layers and features. File names embed the profile name, and the optional zip step
        /// selects files by it. An empty GisProfileList writes nothing.
        /// </summary>
        public void WriteSolvarixTemplates(string outputPath, bool model10, bool compress)
        {
            //generate non-spatial unit template
            foreach (var gisProfile in GisProfileList)
            {
                //XSD
                var templateGis = Path.Combine(outputPath, "gis_" + gisProfile.GisProfileName + ".xsd");

                //features file
                var templateEscode = Path.Combine(outputPath, "features_" + gisProfile.GisProfileName + ".txt");
                // One feature group named default collects the features of every spatial
                // definition in the profile.
                var featureGroupModelList = new List<FeatureGroupModel>();
                var featureGroupModel = new FeatureGroupModel();
                featureGroupModel.Name = "default";
                featureGroupModelList.Add(featureGroupModel);

                //common escode file (features + symbols allowed for escodes)
                var templateSym = Path.Combine(outputPath, "symbol_" + gisProfile.GisProfileName + ".sdn");
                // Gets default point and line styles and one visible, unnamed group before any
                // layer is added. In the version 10 branch it is used only to write the layer
                // file.
                var lsgFile = new TemplateLsgFileWorker(_diagnostics);
                lsgFile.CreateDefaultPointAndLineStyles();
                lsgFile.GroupModelList.Add(new Core.Model.Group.GroupModel { Name = "", Visible = true });
                var twfSymbolWriter = new TemplateGisFileWorker(_diagnostics, templateGis);
                // The schema is written from all definitions, spatial and non spatial alike.
                twfSymbolWriter.WriteAll(gisProfile.GisDefinitionModel);
                var pdnFileWorker = new PdnFileWorker(_diagnostics, _folderProvider, templateSym);
                // The symbol file holds the single default symbol built by
                // GenerateDefaultSymbolForNonSpatialUnit.
                pdnFileWorker.ProjectDataContainer.SymbolModelList.Add(GenerateDefaultSymbolForNonSpatialUnit());
                pdnFileWorker.WriteAllSymbols();
                if (!model10)
                {
                    //LSG
                    var templateLsg = Path.Combine(outputPath, "lsgpl_" + gisProfile.GisProfileName + ".txt");

                    //ESCODE                    
                    foreach (var item in gisProfile.GisDefinitionModel)
                    {
                        //skip for non-spatial unit
                        if (string.Equals(item.GeometryType, "non spatial",
                            StringComparison.InvariantCultureIgnoreCase)) continue;

                        // Each spatial definition gets a black layer and a solid line style named
                        // L_ plus its label. The feature below ties the two together through
                        // LayerName and StyleName.
                        var layerModel = new LayerModel
                        {
                            Name = item.Label,
                            LayerColor = Color.Black,
                            Visibility = true,
                            Locked = false,
                            Priority = -1,
                            GroupId = string.Empty,
                            GroupName = string.Empty
                        };
                        var defSymbol = new StylePolyLineModel
                        {
                            Name = "L_" + item.Label,
                            LineStyle = "<Solid Line>",
                            PenLength = 1,
                            PenThickness = 0.001,
                            LineColor = Color.Black
                        };
                        //Add lsg
                        lsgFile.LayerModelList.Add(layerModel);
                        lsgFile.StyleModelList.Add(defSymbol);

                        //Features file for NP541
                        var defFeature = new FeatureModel
                        {
                            Name = item.Label,
                            GisName = item.Name,
                            EscodeFeature = EscodeFeature.Parcel,
                            EscodeType = EscodeType.PolyLine,
                            LayerName = layerModel.Name,
                            StyleName = defSymbol.Name,
                            Height = 1,
                            Width = 1,
                            IsFavorite = true
                        };

                        featureGroupModel.FeatureModelList.Add(defFeature);
                    }

                    //Generate defaultlookup
                    lsgFile.WriteAll(templateLsg);
                    // Writes the feature group to the features_ path; this call passes false as
                    // the last argument, and the version 10 branch passes true.
                    var featureWriter = new TemplateFeatureFileWorker(_diagnostics, null);
                    featureWriter.WriteFeatureGroupModelList(templateEscode, featureGroupModelList, false);
                    //Writes the lookup:
                    var fileModel = new TemplateFileLookupModel
                    {
                        TemplateVersion = TemplateVersion.Version11,
                        Lsg = templateLsg,
                        Gis = templateGis,
                        Feature = templateEscode,
                        Symbol = templateSym
                    };
                    // The lookup model stores the paths of the four files just written and marks
                    // them as version 11. The returned name, plus .tzp, names the archive.
                    var defaultFilenameA = (new TemplateLookupFileWorker(_diagnostics, _folderProvider)
                    {
                        TemplateFileLookupModel = fileModel
                    }).WriteGlobalTemplateFileLookupModel(gisProfile.GisProfileName);
                    if (compress)
                    {
                        var zipName = defaultFilenameA + ".tzp";
                        // Selects every file in outputPath whose path contains the profile name,
                        // leaving out .tzp archives.
                        var archivedFiles = Directory.GetFiles(outputPath).Where(a => a.Contains(gisProfile.GisProfileName) && !a.EndsWith(".tzp"));
                        // ZipFile.Open in Create mode throws when the file already exists, so an
                        // older archive of the same name is deleted first.
                        if (File.Exists(zipName))
                            File.Delete(zipName);
                        // The using declaration disposes the archive at the end of this block,
                        // which completes the zip file.
                        using var archive = ZipFile.Open(zipName, ZipArchiveMode.Create);
                        foreach (var archivedFile in archivedFiles)
                            archive.CreateEntryFromFile(archivedFile, Path.GetFileName(archivedFile));
                    }
                }
                else
                {
                    //Layer models
                    var layerModels = new List<LayerModel10>();
                    // Version 10 writes a .lay layer file and a codes_ feature file in place of
                    // the style and features files; its layers carry no style.
                    var templateLayer = Path.Combine(outputPath, "layer_" + gisProfile.GisProfileName + ".lay");
                    var templateCodes = Path.Combine(outputPath, "codes_" + gisProfile.GisProfileName + ".txt");
                    foreach (var item in gisProfile.GisDefinitionModel)
                    {
                        //skip for non-spatial unit
                        if (string.Equals(item.GeometryType, "non spatial",
                            StringComparison.InvariantCultureIgnoreCase)) continue;

                        //Define new layer
                        var newLayerModel = new LayerModel10
                        {
                            Name = item.Label,
                            ColorPen = Color.Black,
                            ColorLine = Color.Black
                        };
                        //Add the relevant features:
                        var newCommonFeatureModel = new FeatureModel
                        {
                            Name = item.Label,
                            GisName = item.Name,
                            EscodeFeature = EscodeFeature.Parcel,
                            EscodeType = EscodeType.PolyLine,
                            LayerName = newLayerModel.Name,
                            Height = 1,
                            Width = 1,
                            IsFavorite = true
                        };
                        featureGroupModel.FeatureModelList.Add(newCommonFeatureModel);

                        //Add new layer model
                        layerModels.Add(newLayerModel);
                    }
                    //Generate defaultlookup
                    lsgFile.WriteAllLayerModel10(templateLayer, layerModels);
                    var featureWriter = new TemplateFeatureFileWorker(_diagnostics, null);
                    featureWriter.WriteFeatureGroupModelList(templateCodes, featureGroupModelList, true);
                    //Writes the lookup:
                    var fileModel = new TemplateFileLookupModel
                    {
                        TemplateVersion = TemplateVersion.Version10,
                        Layer = templateLayer,
                        Gis = templateGis,
                        Feature = templateCodes,
                        Symbol = templateSym
                    };
                    var lookupWorker = new TemplateLookupFileWorker(_diagnostics, _folderProvider)
                    {
                        TemplateFileLookupModel = fileModel
                    };
                    // Same naming role as in version 11: the returned base name plus .tzp becomes
                    // the archive name below.
                    var defaultFilenameA = lookupWorker.WriteGlobalTemplateFileLookupModel10(gisProfile.GisProfileName);

                    //Compress TP file
                    if (compress)
                    {
                        // Same archive step as version 11: it deletes any archive of the same name
                        // first, then adds the profile's files under their bare file names.
                        var zipName = defaultFilenameA + ".tzp";
                        var archivedFiles = Directory.GetFiles(outputPath).Where(a => a.Contains(gisProfile.GisProfileName) && !a.EndsWith(".tzp"));
                        if (File.Exists(zipName))
                            File.Delete(zipName);
                        using var archive = ZipFile.Open(zipName, ZipArchiveMode.Create);
                        foreach (var archivedFile in archivedFiles)
                            archive.CreateEntryFromFile(archivedFile, Path.GetFileName(archivedFile));
                    }
                }
            }
        }

        /// <summary>
        /// Builds the symbol written into every symbol file. With minimum 0.5 it spans 0 to 1 on
        /// both axes and holds a vertical line at x 0.5, a circle centred at (0.5, 0.5) with radius
        /// 0.5, and a horizontal line at y 0.5, so both lines cross at the circle's centre.
        /// Changing minimum scales every anchor, coordinate and bound, but not the zero origins.
        /// </summary>
        private BaseSymbolModel GenerateDefaultSymbolForNonSpatialUnit()
        {
            //square
            var minimum = 0.5;
            var defSymSquare = new BaseSymbolModel
            {
                Anchor1 = new CoordinateModel { X = 1 * minimum, Y = 1 * minimum },
                Anchor2 = new CoordinateModel { X = 2 * minimum, Y = 2 * minimum },
                BaseX = 1 * minimum,
                BaseY = 1 * minimum,
                Bound = new RectangleBoxModel
                {
                MaximumCoordinateModel = new CoordinateModel { X = 2 * minimum, Y = 2 * minimum },
                MinimumCoordinateModel = new CoordinateModel
                {
                    X = 0, 
                    Y = 0
                }
                },
                GisIndex = -1,
                InvalidId = false,
                Name = "default",
                NamedLayer = "",
                SRec = new MacroRectangleModel
                {
                    Height = 1 * minimum,
                    Name = "default",
                    Rotation = 0,
                    Width = 1 * minimum,
                    XAlignment = StringAlignment.Near,
                    YAlignment = StringAlignment.Far
                },
                SymbolElements = new List<SymbolElementModel>
                {
                    new SymbolLineElementModel
                    {
                        Bound = new RectangleBoxModel
                        {
                            MaximumCoordinateModel = new CoordinateModel { X = 1 * minimum, Y = 2 * minimum },
                            MinimumCoordinateModel = new CoordinateModel
                            {
                                X = 1 * minimum,
                                Y = 0
                            }
                        },
                        Coordinates = new List<CoordinateModel>
                        {
                            new CoordinateModel { X = 1 * minimum, Y = 0 },
                            new CoordinateModel { X = 1 * minimum, Y = 2 * minimum }
                        },
                        Id = SymbolType.Line,
                        ValidBound = true
                    },
                    new SymbolCircleElementModel
                    {
                        Bound = new RectangleBoxModel
                        {
                            MaximumCoordinateModel = new CoordinateModel { X = 2 * minimum, Y = 2 * minimum },
                            MinimumCoordinateModel = new CoordinateModel
                            {
                                X = 0,
                                Y = 0
                            }
                        },
                        Coordinates = new List<CoordinateModel> { new CoordinateModel { X = 1 * minimum, Y = 1 * minimum } },
                        Id = SymbolType.Point,
                        ValidBound = true,
                        Radius = 1 * minimum
                    },
                    new SymbolLineElementModel
                    {
                        Bound = new RectangleBoxModel
                        {
                            MaximumCoordinateModel = new CoordinateModel { X = 2 * minimum, Y = 1 * minimum },
                            MinimumCoordinateModel = new CoordinateModel
                            {
                                X = 0,
                                Y = 1 * minimum
                            }
                        },
                        Coordinates = new List<CoordinateModel>
                        {
                            new CoordinateModel { X = 0, Y = 1 * minimum },
                            new CoordinateModel { X = 2 * minimum, Y = 1 * minimum }
                        },
                        Id = SymbolType.Line,
                        ValidBound = true
                    }
                }
            };
            // Set after the initializer, with NamedLayer left empty above.
            defSymSquare.UseNamedLayer = false;
            return defSymSquare;
        }
        #endregion
    }
}
