namespace Brimeto.OBVANEX.Dialog
{
    /// <summary>
    /// Layout kinds of fields built outside the element factory, numbered as
    /// Droid.DroidResources.ElementLayout.
    /// </summary>
    public enum DialogLayout
    {
        PositionItem = Droid.DroidResources.ElementLayout.dialog_position,
    }
}
