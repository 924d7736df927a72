namespace Brimeto.Solvarix.Storage.Core.Types
{
    /// <summary>
    /// The version of a template: 1 for the Template10 format with layer, point and line style files, 2
    /// for the Solvarix11 format with an Lsg file; the lookup file stores the number. Members are the
    /// names the code reads; where it reads one under several spellings, the other spellings stand for
    /// the same value.
    /// </summary>
    public enum TemplateVersion
    {
        Unknown = 0,
        UnknownVersion = Unknown,
        NotDefined = Unknown,
        Template10 = 1,
        Version1 = Template10,
        V1 = Template10,
        Version10 = Template10,
        Solvarix11 = 2,
        Version2 = Solvarix11,
        V2 = Solvarix11,
        Version11 = Solvarix11,
        Pdt11 = Solvarix11,
    }
}
