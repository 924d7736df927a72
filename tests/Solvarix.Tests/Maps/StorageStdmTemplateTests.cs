/*
 * Checks that an STDM XML configuration becomes Solvarix GIS profile definitions and templates.
 * Each test writes a configuration file under the temporary root, builds a StdmTemplateWorker on
 * that path and must call ReadAll before inspecting GisProfileList. The first test goes on to
 * write the template archive, create a project named "parcels" from the "Local" template with one
 * PdtFileWorker, and read it back with a second one. xUnit builds a new instance for each test, so
 * the diagnostics and folders fields are fresh every time, and Dispose releases the folders.
 */
using System;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Brimeto.Solvarix.Storage.Core.Model.Gis;
using Brimeto.Solvarix.Storage.Core.Result;
using Brimeto.Solvarix.Storage.Core.Types;
using Brimeto.Solvarix.Storage.Pdt11;
using Brimeto.Solvarix.Storage.STDM;
using Solvarix.Tests.Storage;
using Xunit;

namespace Solvarix.Tests.Maps
{
    /// <summary>
    /// STDM configuration to Solvarix template (job D6): a small STDM configuration is read by 032's
    /// StdmTemplateWorker, written as a template and used for a new project.
    /// </summary>
    public class StorageStdmTemplateTests : IDisposable
    {
        /// <summary>
        /// Every worker in these tests reports into this recorder, but no test asserts on what it
        /// records.
        /// </summary>
        private readonly RecordingDiagnostics diagnostics = new RecordingDiagnostics();
        /// <summary>
        /// Provides Root for the configuration files, ConfigFilesDir for written templates and
        /// MySolvarixDir for the created project; Dispose removes them.
        /// </summary>
        private readonly TempFolders folders = new TempFolders();

        public void Dispose() => folders.Dispose();

        /// <summary>
        /// Holds one profile with two value lists, a party with a mandatory VARCHAR of at most 30
        /// and a LOOKUP tied through fk_gender to check_gender, a spatial unit with a polygon
        /// geometry, and a social tenure whose type list is check_tenure_type.
        /// </summary>
        private const string Configuration =
            "<Configuration version=\"1.7\">" +
            " <Profile name=\"Local\" description=\"\">" +
            "  <ValueLists>" +
            "   <ValueList name=\"check_tenure_type\"><CodeValue value=\"Freehold\" code=\"F\"/><CodeValue value=\"Lease, long\" code=\"L\"/></ValueList>" +
            "   <ValueList name=\"check_gender\"><CodeValue value=\"Male\" code=\"M\"/><CodeValue value=\"Female\" code=\"F\"/></ValueList>" +
            "  </ValueLists>" +
            "  <Associations/>" +
            "  <Entity name=\"lo_party\" shortName=\"Party\">" +
            "   <Columns>" +
            "    <Column name=\"first_name\" description=\"First name\" TYPE_INFO=\"VARCHAR\" mandatory=\"True\" minimum=\"1\" maximum=\"30\"/>" +
            "    <Column name=\"gender\" description=\"Gender\" TYPE_INFO=\"LOOKUP\" mandatory=\"False\"><Relation name=\"fk_gender\"/></Column>" +
            "   </Columns>" +
            "  </Entity>" +
            "  <Entity name=\"lo_spatial_unit\" shortName=\"Spatial Unit\">" +
            "   <Columns><Column name=\"geom_polygon\" TYPE_INFO=\"GEOMETRY\"/></Columns>" +
            "  </Entity>" +
            "  <Relations><EntityRelation name=\"fk_gender\" parent=\"check_gender\" child=\"lo_party\" displayColumns=\"\"/></Relations>" +
            "  <SocialTenure party=\"Party\" spatialUnit=\"Spatial Unit\" tenureTypeList=\"check_tenure_type\">" +
            "   <CustomAttributes><TenureEntity entity=\"Party\" tenureTypeList=\"check_tenure_type\"/></CustomAttributes>" +
            "  </SocialTenure>" +
            " </Profile>" +
            "</Configuration>";

        [Fact]
        public async Task StdmConfigurationBecomesATemplateForANewProject()
        {
            var stc = Path.Combine(folders.Root, "configuration.stc");
            File.WriteAllText(stc, Configuration);
            var worker = new StdmTemplateWorker(diagnostics, folders, stc);

            Assert.True(worker.ReadAll());

            var profile = Assert.Single(worker.GisProfileList);
            Assert.Equal("Local", profile.GisProfileName);
            // None of these entities is in the configuration: admin_spatial_unit_set comes before
            // the configured entities and lo_social_tenure_relationship after them, so the party
            // is index 1 and the spatial unit index 2.
            Assert.Equal(new[] { "admin_spatial_unit_set", "lo_party", "lo_spatial_unit", "lo_social_tenure_relationship" },
                profile.GisDefinitionModel.Select(m => m.Name).ToArray());
            var party = profile.GisDefinitionModel[1];
            // The party has no GEOMETRY column, so it is expected to be non-spatial.
            Assert.Equal("non spatial", party.GeometryType);
            var firstName = Assert.IsType<GisDefinitionStringElementModel>(party.DefinitionElementModelList.Single(e => e.Name == "first_name"));
            // The column's maximum="30" and mandatory="True" are expected to map to MaxLength 30
            // and Compulsory true.
            Assert.Equal((30, true), (firstName.MaxLength, firstName.Compulsory));
            var gender = Assert.IsType<GisDefinitionStringExtListElementModel>(party.DefinitionElementModelList.Single(e => e.Name == "gender"));
            // The values come from check_gender, reached through the fk_gender relation, and not
            // from the codes M and F.
            Assert.Equal(new[] { "Male", "Female" }, gender.Selection.Values.ToArray());
            var spatialUnit = profile.GisDefinitionModel[2];
            // A GEOMETRY column makes an area group, and a read-only "area" field is expected that
            // the configuration never declares.
            Assert.Equal("area group", spatialUnit.GeometryType);
            Assert.Contains(spatialUnit.DefinitionElementModelList, e => e.Name == "area" && e.ReadOnly);
            var tenure = profile.GisDefinitionModel[3];
            var tenureType = Assert.IsType<GisDefinitionStringExtListElementModel>(tenure.DefinitionElementModelList.Single(e => e.Name == "Tenure_Type"));
            // The configured "Lease, long" comes back as "Lease- long", so a comma in a selection
            // value becomes a hyphen.
            Assert.Equal(new[] { "Freehold", "Lease- long" }, tenureType.Selection.Values.ToArray());

            worker.WriteSolvarixTemplates(folders.ConfigFilesDir, false, true);

            // The archive name follows template.<profile>.txt.tzp, and it must hold the
            // gis_<profile>.xsd schema.
            using (var archive = ZipFile.OpenRead(Path.Combine(folders.ConfigFilesDir, "template.Local.txt.tzp")))
                Assert.Contains(archive.Entries, e => e.Name == "gis_Local.xsd");
            var creator = new PdtFileWorker(diagnostics, folders, "parcels", folders.MySolvarixDir);
            await creator.CreateNew("Local", "", "", "osm", "UTM", "32N", "ETRS89", "EGM08", 0.0,
                AreaHeightReductionType.FixedHeight, false, new byte[0], ProjectionReductionType.ScaleFactor, "1");
            // A separate worker reads the project from disk, so the check covers what CreateNew
            // stored rather than the creator's in-memory state.
            var project = new PdtFileWorker(diagnostics, folders, "parcels", folders.MySolvarixDir);
            Assert.Equal(LoadingError.NoError, await project.ReadAll(CancellationToken.None));
            Assert.Contains(project.TemplateDataContainer.GisDefinitionModelList, m => m.Name == "lo_party");
            Assert.Contains(project.TemplateDataContainer.FeatureGroupModelList.SelectMany(g => g.FeatureModelList), f => f.GisName == "lo_spatial_unit");
        }

        [Fact]
        public void AConfiguredAreaColumnLeavesEachFieldItsOwnIndex()
        {
            var stc = Path.Combine(folders.Root, "configuration.stc");
            File.WriteAllText(stc, "<Configuration version=\"1.7\"><Profile name=\"Local\" description=\"\"><ValueLists/><Associations/>" +
                "<Entity name=\"lo_spatial_unit\" shortName=\"Spatial Unit\"><Columns><Column name=\"geom_polygon\" TYPE_INFO=\"GEOMETRY\"/>" +
                "<Column name=\"area\" TYPE_INFO=\"VARCHAR\"/><Column name=\"code\" TYPE_INFO=\"VARCHAR\"/></Columns></Entity><Relations/></Profile></Configuration>");
            var worker = new StdmTemplateWorker(diagnostics, folders, stc);

            Assert.True(worker.ReadAll());

            var fields = worker.GisProfileList.Single().GisDefinitionModel.Single(m => m.Name == "lo_spatial_unit").DefinitionElementModelList;
            Assert.Single(fields, e => e.Name == "area");
            // Source indexes must run 0..Count-1 with no gaps or duplicates; for three columns
            // that is 0, 1, 2.
            Assert.Equal(Enumerable.Range(0, fields.Count), fields.Select(e => e.SourceIndex));
        }

        [Fact]
        public void AMissingOrUnreadableConfigurationReadsNothing()
        {
            var missing = new StdmTemplateWorker(diagnostics, folders, Path.Combine(folders.Root, "none.stc"));
            var damaged = Path.Combine(folders.Root, "damaged.stc");
            // The root element is Profile instead of Configuration, so the file is well-formed XML
            // but not a configuration.
            File.WriteAllText(damaged, "<Profile name=\"Local\"/>");
            var unreadable = new StdmTemplateWorker(diagnostics, folders, damaged);

            Assert.False(missing.ReadAll());
            Assert.False(unreadable.ReadAll());
            // A failed read must leave no partial profile behind.
            Assert.Empty(unreadable.GisProfileList);
        }
    }
}
