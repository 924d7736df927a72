/*
 * Stores, for one GIS table, whether it is checked and which attribute names go with it, as three
 * plain get/set values. TableName and AttributeNameList start null, and the list setter keeps the
 * caller's list reference rather than a copy.
 */
using System.Collections.Generic;

namespace Brimeto.Solvarix.Storage.Core.Model.GisDisplay
{
    public class GisDisplayModel
    {
        private string tableName;

        private bool isChecked;
        private List<string> attributeNameList;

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

        public bool IsChecked
        {
            get
            {
                return this.isChecked;
            }
            set
            {
                this.isChecked = value;
            }
        }
        public List<string> AttributeNameList
        {
            get
            {
                return this.attributeNameList;
            }
            set
            {
                this.attributeNameList = value;
            }
        }
    }
}
