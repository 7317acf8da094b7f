/*
 * Names an operation and gives it a colour string, which starts as an empty string.
 */
namespace WbLinkInterfaceNet8.Model
{
    public class Operation
    {
        public string OperationName { get; set; }
        public string OperationColor { get; set; }

        public Operation(string operationName)
        {
            this.OperationName = operationName;
            this.OperationColor = "";
        }
    }
}
