/*
 * Names a warning with a colour string; the one-argument constructor sets the colour to empty,
 * while the parameterless one leaves both null.
 */
namespace WbLinkInterfaceNet8.Model
{
    public class Warning
    {
        public string WarningName { get; set; }
        public string WarningColor { get; set; }

        public Warning(string warningName)
        {
            this.WarningName = warningName;
            this.WarningColor = "";
        }

        public Warning() { }
    }
}
