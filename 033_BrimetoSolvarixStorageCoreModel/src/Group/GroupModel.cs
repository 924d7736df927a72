/*
 * Group record holding an external id string, a name and a visibility flag. Both strings start
 * null and Visible reads false until it is set.
 */
namespace Brimeto.Solvarix.Storage.Core.Model.Group
{
    public class GroupModel
    {
        #region Fields

        /// <summary>
        /// The class does not check this value for uniqueness or emptiness.
        /// </summary>
        private string fExternalId;
        private string fName;
        private bool fVisible;

        #endregion

        #region Properties

        public string ExternalId
        {
            get
            {
                return fExternalId;
            }
            set
            {
                fExternalId = value;
            }
        }

        public string Name
        {
            get
            {
                return fName;
            }
            set
            {
                fName = value;
            }
        }

        public bool Visible
        {
            get
            {
                return fVisible;
            }
            set
            {
                fVisible = value;
            }
        }

        #endregion
    }
}
