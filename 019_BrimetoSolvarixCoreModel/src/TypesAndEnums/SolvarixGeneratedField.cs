/*
 * Pairs a column name with the GIScontroltype value that identifies a generated field. Both are
 * set in the constructor and stay writable through their properties.
 */
namespace Brimeto.Solvarix.Core.Model.TypesAndEnums
{
    public class SolvarixGeneratedField
    {
        #region Fields 

        private GIScontroltype _generatedFieldIdentifier;

        private string _columnName;

        #endregion

        #region Properties 

        public GIScontroltype GeneratedFieldIdentifier
        {
            get { return _generatedFieldIdentifier; }
            set { _generatedFieldIdentifier = value; }
        }

        public string ColumnName
        {
            get { return _columnName; }
            set { _columnName = value; }
        }

        #endregion

        #region Constructor 

        /// <summary>
        /// Nothing is validated: a null or empty columnName is stored as given.
        /// </summary>
        public SolvarixGeneratedField(string columnName, GIScontroltype generatedFieldIdentifier)
        {
            ColumnName = columnName;
            GeneratedFieldIdentifier = generatedFieldIdentifier;
        }

        #endregion
    }
}
