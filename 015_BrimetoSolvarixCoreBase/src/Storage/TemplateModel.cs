/*
 * Plain data holder that pairs a template's display name with its TemplateTypes kind;
 * TemplateTools builds one of these for each list entry.
 */
using Brimeto.Solvarix.Core.Model.TypesAndEnums;

namespace Brimeto.Solvarix.Core.Base.Storage
{
    public class TemplateModel
    {
        private string _name;
        private TemplateTypes _templateType;

        public string Name
        {
            get { return _name; }
            set { _name = value; }
        }

        public TemplateTypes TemplateType
        {
            get { return _templateType; }
            set { _templateType = value; }
        }

        public override string ToString()
        {
            // A null or empty Name falls back to the type name, so a list never shows a blank
            // entry.
            if (string.IsNullOrEmpty(Name))
                return base.ToString();
            return Name;
        }
    }
}
