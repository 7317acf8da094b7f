/*
 * Plain holder of four strings, LnkType, Ref, WbName and CbName, with no change notification.
 */
using FensaRia;

namespace WbLinkInterfaceNet8.Model
{
    internal class LnkZone
    {
        public string LnkType { get; set; }
        public string Ref { get; set; }
        public string WbName { get; set; }
        public string CbName { get; set; }
    }
}
