/*
 * Names a GIS search definition and bundles its query specification, a DtFormat string and a list
 * of attribute names. Every member is a plain get/set pair over a field with no initializer, so
 * all start null.
 */
using System.Collections.Generic;

namespace Brimeto.Solvarix.Storage.Core.Model.GisSearch
{
    public class GisSearchDefinitionModel
    {
        private string definitionName;
		
		private GisSerachQuerySpecificationModel querySpecification;
		
		private string dtFormat;
		private List<string> attributeList;

        public string DefinitionName
        {
            get
            {
                return this.definitionName;
            }
            set
            {
                this.definitionName = value;
            }
        }

        /// <summary>
        /// The setter stores the given specification object itself, so later changes made to that
        /// object show through this definition.
        /// </summary>
        public GisSerachQuerySpecificationModel GisSerachQuerySpecificationModel
        {
            get
            {
                return this.querySpecification;
            }
            set
            {
                this.querySpecification = value;
            }
        }

        public string DtFormat
        {
            get
            {
                return this.dtFormat;
            }
            set
            {
                this.dtFormat = value;
            }
        }

        public List<string> AttributeList
        {
            get
            {
                return this.attributeList;
            }
            set
            {
                this.attributeList = value;
            }
        }
    }
}
