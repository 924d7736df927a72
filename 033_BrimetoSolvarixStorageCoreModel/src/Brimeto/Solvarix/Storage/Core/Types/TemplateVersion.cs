namespace Brimeto.Solvarix.Storage.Core.Types
{
    /// <summary>
    /// The version of a template: 10 for the Template10 format with layer, point and line style
    /// files, 11 for the Solvarix11 format with an Lsg file; the lookup file stores the number. Members
    /// are the names the code reads; where it reads one under several spellings, the other spellings
    /// stand for the same value.
    /// </summary>
    public enum TemplateVersion
    {
        // No template (read): Unknown, UnknownVersion and NotDefined are one value.
        Unknown = 0,
        UnknownVersion = 0,
        NotDefined = 0,
        // The layer-file templates (V1.0): the template files carry V=10.
        Template10 = 10,
        V1 = 10,
        Version1 = 10,
        Version10 = 10,
        // The lsg-file templates (V1.1): V=11.
        Solvarix11 = 11,
        V2 = 11,
        Version2 = 11,
        Version11 = 11,
        Pdt11 = 11,
    }
}
