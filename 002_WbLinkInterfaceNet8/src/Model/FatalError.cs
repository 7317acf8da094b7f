/*
 * Holds a name and a message for a fatal error; the one-argument constructor sets the name to an
 * empty string, while the parameterless one leaves both null.
 */
namespace WbLinkInterfaceNet8.Model
{
    public class FatalError
    {
        public string? FatalErrorName { get; set; }
        public string? FatalErrorMessage { get; set; }

        public FatalError(string fatalErrorName, string fatalErrorMessage)
        {
            this.FatalErrorName = fatalErrorName;
            this.FatalErrorMessage = fatalErrorMessage;
        }

        public FatalError(string fatalErrorMessage)
        {
            this.FatalErrorName = "";
            this.FatalErrorMessage = fatalErrorMessage;
        }

        public FatalError() { }
    }
}
