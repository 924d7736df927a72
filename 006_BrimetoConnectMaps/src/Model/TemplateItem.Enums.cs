/*
 * Declares the length units a template item field can use, and whether a template item is a draft
 * or published.
 */
using Newtonsoft.Json;
using RestSharp.Serializers;

namespace Brimeto.Connect.Maps.Model
{
    public enum TemplateItemFieldUnit
    {
        Centimeters,
        Meters,
        Inches,
        Feet,
        Yards
    }

    public enum TemplateItemStatus
    {
        Draft,
        Published
    }
}
