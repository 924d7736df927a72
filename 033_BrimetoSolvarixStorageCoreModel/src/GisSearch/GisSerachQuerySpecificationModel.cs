/*
 * Holds one GIS search query: table and attribute names, a GisSearchQueryMode, the SearchViewOnly
 * flag and the query text. The properties only store and return their fields, and nothing here
 * parses QueryString, checks that AttributeName belongs to TableName, or builds a query from these
 * parts.
 */
using Brimeto.Solvarix.Storage.Core.Types;

namespace Brimeto.Solvarix.Storage.Core.Model.GisSearch
{
    public class GisSerachQuerySpecificationModel
    {
        private string tableName;
        private string attributeName;
        /// <summary>
        /// Left at the GisSearchQueryMode default until set, because the field has no initializer.
        /// </summary>
        private GisSearchQueryMode queryMode;
        /// <summary>
        /// False by default, and the strings above start null.
        /// </summary>
        private bool searchViewOnly;
        private string queryString;

        public string TableName
        {
            get
            {
                return this.tableName;
            }
            set
            {
                this.tableName = value;
            }
        }

        public string AttributeName
        {
            get
            {
                return this.attributeName;
            }
            set
            {
                this.attributeName = value;
            }
        }

        public GisSearchQueryMode GisSearchQueryMode
        {
            get
            {
                return this.queryMode;
            }
            set
            {
                this.queryMode = value;
            }
        }

        public bool SearchViewOnly
        {
            get
            {
                return this.searchViewOnly;
            }
            set
            {
                this.searchViewOnly = value;
            }
        }

        public string QueryString
        {
            get
            {
                return this.queryString;
            }
            set
            {
                this.queryString = value;
            }
        }
    }
}
