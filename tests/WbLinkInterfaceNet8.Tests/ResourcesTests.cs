using System.Globalization;
using System.Resources;
using Xunit;

namespace WbLinkInterfaceNet8.Tests
{
    /// <summary>
    /// Every key the program looks up (by code and by element name) has a text in English, French
    /// and Dutch: a missing key blanks a label or a message box.
    /// </summary>
    public class ResourcesTests
    {
        private static readonly string[] Keys =
        {
            // looked up by code
            "btnOk", "btnCancel", "btnYes", "btnNo", "errUsernameSoc", "errLogin", "errFolder", "errBookyear",
            "tbSocAna", "errListFolder", "errListBookyear", "cbWarning", "cbError", "tNoError", "msgSetdef",
            "errFieldExclude", "errFormatFile", "errDirData", "errDir", "errField", "errResolution", "errImport",
            "msgNoData", "mbErrorDirectory", "mbExist", "mbMoove", "mbOk", "mbErrorRep", "err_test",
            // element names: ConnectionUc, ImportationUc, ResolutionWindow, ParamWindow
            "tWelcome", "tConnectionInfo", "tUsername", "tPassword", "tSoc", "tBookyear", "cbErrorWithoutReso",
            "tTypeError", "tCodeError", "tDescriptionError", "tActionError", "tFileError",
            "tParam1", "tParam2", "tParam5", "tParam6", "tParam7", "tParam8",
            // EqualsPopup, TransformCubicPopup
            "hClient", "hSupplier", "bCustomerTransfert", "bCustomerTransfertAll", "bCustomerRemoove",
            "bCustomerRemooveAll", "bSupplierTransfert", "bSupplierTransfertAll", "bSupplierRemoove",
            "bSupplierRemooveAll", "bConvert", "tRepGen", "tTxtFile", "tFileToTransform",
            // MainWindow
            "bPrevious", "bNext", "bParam", "bResolution", "bEquals", "cb_conv", "mb_language", "cmbEnglish",
            "cmbFrench", "cmbDutch", "tWorkingDir", "tFormatFile", "tDbf", "tTxt", "tCsv", "tSdf", "tCpt",
            "tDefaultPeriod",
        };

        // The program asks with "en-US", "fr-FR", "nl-NL"; the texts must sit in the file of that
        // language itself (neutral = English), not come from the English fallback.
        [Theory]
        [InlineData("")]
        [InlineData("fr")]
        [InlineData("nl")]
        public void EveryLookedUpKeyHasATextInEachLanguage(string culture)
        {
            var rm = new ResourceManager("WbLinkInterfaceNet8.Resources.Resources", typeof(ResourcesTests).Assembly);
            ResourceSet set = rm.GetResourceSet(new CultureInfo(culture), true, false);
            Assert.NotNull(set);
            foreach (string key in Keys)
            {
                Assert.False(string.IsNullOrWhiteSpace(set.GetString(key)), culture + ": " + key);
            }
        }

        // MainWindow.CollSentence reads the start messages from Ressource_en/_fr/_nl
        [Theory]
        [InlineData("en")]
        [InlineData("fr")]
        [InlineData("nl")]
        public void StartMessagesExistInEachLanguage(string language)
        {
            var rm = new ResourceManager("WbLinkInterfaceNet8.Resources.Ressource_" + language, typeof(ResourcesTests).Assembly);
            foreach (string key in new[] { "msg_init", "Init_DEMO", "Init_Local" })
            {
                Assert.False(string.IsNullOrWhiteSpace(rm.GetString(key, CultureInfo.InvariantCulture)), language + ": " + key);
            }
        }
    }
}
