/*
 * Serializes group records to and from the binary stream as an Int32 count followed by, for each
 * group, its external id string, its name string and its visible flag. WriteGroupList and
 * ReadGroupList loop over the per-record methods, so reading must consume fields in exactly the
 * order writing emits them. GenerateGroupModelList supplies a one-entry list holding a visible
 * group with an empty name and id.
 */
using System.Collections.Generic;
using Brimeto.Solvarix.Storage.Core.Model.Group;

namespace Brimeto.Solvarix.Storage.Pdt11.PdnWorker
{
    public class PdnFileWorkerGroup
    {
        #region Public Methods

        public void WriteGroupList(PdnBinaryWriter writeStream, List<GroupModel> groupModelList)
        {
            // A null list is written as a count of zero, so the reader still finds the count it
            // expects.
            if (groupModelList is null)
            {
                groupModelList = new List<GroupModel>();
            }

            writeStream.Write(groupModelList.Count);
            foreach (var gl in groupModelList)
            {
                WriteGroupModel(writeStream, gl);
            }
        }

        public List<GroupModel> ReadGroupList(PdnBinaryReader readStream)
        {
            var groupModelList = new List<GroupModel>();

            // Each pass consumes one three-field record written by WriteGroupModel; a count of
            // zero yields an empty list.
            var count = readStream.ReadInt32();
            for (var index = 0; index < count; index++)
            {
                groupModelList.Add(ReadGroupModel(readStream));
            }

            return groupModelList;
        }

        private GroupModel ReadGroupModel(PdnBinaryReader readStream)
        {
            var groupModel = new GroupModel
            {
                ExternalId = readStream.ReadString(),
                Name = readStream.ReadString(),
                Visible = readStream.ReadBoolean()
            };

            return groupModel;
        }

        public void WriteGroupModel(PdnBinaryWriter writeStream, GroupModel groupModel)
        {
            // A null group is replaced by a fresh GroupModel, so its fields are still written and
            // the record count stays in step with the records.
            if (groupModel is null)
            {
                groupModel = new GroupModel();
            }
            writeStream.Write(groupModel.ExternalId);
            writeStream.Write(groupModel.Name);
            writeStream.Write(groupModel.Visible);
        }

        public List<GroupModel> GenerateGroupModelList()
        {
            var groupModelList = new List<GroupModel>();

            groupModelList.Add(GenerateDefaultGroupModel());

            return groupModelList;
        }

        private GroupModel GenerateDefaultGroupModel()
        {
            return new GroupModel()
            {
                Name = "",
                ExternalId = "",
                Visible = true
            };
        }

        #endregion PrivateMethods
    }
}
