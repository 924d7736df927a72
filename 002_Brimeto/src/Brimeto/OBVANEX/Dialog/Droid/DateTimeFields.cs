using Brimeto.OBVANEX.Elements;

namespace Brimeto.OBVANEX.Dialog.Droid
{
    /// <summary>
    /// Date and time entry for a DateElement.
    /// </summary>
    public class DateField : DateTimeField
    {
        public DateField(Element element) : base(element)
        {
        }
    }

    /// <summary>
    /// Date and time entry for a TimeElement.
    /// </summary>
    public class TimeField : DateTimeField
    {
        public TimeField(Element element) : base(element)
        {
        }
    }
}
