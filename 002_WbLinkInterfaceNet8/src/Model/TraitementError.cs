/*
 * Pairs an error code string with an int ErrorSoluce; both are plain properties that raise no
 * notification.
 */
namespace WbLinkInterfaceNet8.Model
{    
    internal class TraitementError
    {

        public string ErrorCode { get; set; }
        public int ErrorSoluce { get; set; }
    }
}
