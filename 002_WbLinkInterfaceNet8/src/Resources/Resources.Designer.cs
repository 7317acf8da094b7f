namespace WbLinkInterfaceNet8.Resources {
    /// <summary>
    ///   Une classe de ressource fortement typée destinée, entre autres, à la consultation des chaînes localisées.
    /// </summary>
    // Cette classe a été générée automatiquement par la classe StronglyTypedResourceBuilder
    // à l'aide d'un outil, tel que ResGen ou Visual Studio.
    // Pour ajouter ou supprimer un membre, modifiez votre fichier .ResX, puis réexécutez ResGen
    // avec l'option /str ou régénérez votre projet VS.
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "17.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    public class Resources {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal Resources() {
        }
        
        /// <summary>
        ///   Retourne l'instance ResourceManager mise en cache utilisée par cette classe.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Resources.ResourceManager ResourceManager {
            get {
                if ((resourceMan == null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("WbLinkInterfaceNet8.Resources.Resources", typeof(Resources).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        /// <summary>
        ///   Remplace la propriété CurrentUICulture du thread actuel pour toutes
        ///   les recherches de ressources à l'aide de cette classe de ressource fortement typée.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        
        public static string Aff_Err_Aut {
            get {
                return ResourceManager.GetString("Aff_Err_Aut", resourceCulture);
            }
        }
        
        public static string bAff {
            get {
                return ResourceManager.GetString("bAff", resourceCulture);
            }
        }
        
        public static string bCancel {
            get {
                return ResourceManager.GetString("bCancel", resourceCulture);
            }
        }
        
        public static string bCommandC {
            get {
                return ResourceManager.GetString("bCommandC", resourceCulture);
            }
        }
        
        public static string bConvert {
            get {
                return ResourceManager.GetString("bConvert", resourceCulture);
            }
        }
        
        public static string bCustomerRemoove {
            get {
                return ResourceManager.GetString("bCustomerRemoove", resourceCulture);
            }
        }
        
        public static string bCustomerRemooveAll {
            get {
                return ResourceManager.GetString("bCustomerRemooveAll", resourceCulture);
            }
        }
        
        public static string bCustomerTransfert {
            get {
                return ResourceManager.GetString("bCustomerTransfert", resourceCulture);
            }
        }
        
        public static string bCustomerTransfertAll {
            get {
                return ResourceManager.GetString("bCustomerTransfertAll", resourceCulture);
            }
        }
        
        public static string bDate {
            get {
                return ResourceManager.GetString("bDate", resourceCulture);
            }
        }
        
        public static string bEquals {
            get {
                return ResourceManager.GetString("bEquals", resourceCulture);
            }
        }
        
        public static string bExclude {
            get {
                return ResourceManager.GetString("bExclude", resourceCulture);
            }
        }
        
        public static string bExcludeFieldAccount {
            get {
                return ResourceManager.GetString("bExcludeFieldAccount", resourceCulture);
            }
        }
        
        public static string bExcludeFieldCustomer {
            get {
                return ResourceManager.GetString("bExcludeFieldCustomer", resourceCulture);
            }
        }
        
        public static string bExcludeFieldSupplier {
            get {
                return ResourceManager.GetString("bExcludeFieldSupplier", resourceCulture);
            }
        }
        
        public static string bFinish {
            get {
                return ResourceManager.GetString("bFinish", resourceCulture);
            }
        }
        
        public static string bGuide {
            get {
                return ResourceManager.GetString("bGuide", resourceCulture);
            }
        }
        
        public static string bHight {
            get {
                return ResourceManager.GetString("bHight", resourceCulture);
            }
        }
        
        public static string bIncludeFieldAccount {
            get {
                return ResourceManager.GetString("bIncludeFieldAccount", resourceCulture);
            }
        }
        
        public static string bIncludeFieldCustomer {
            get {
                return ResourceManager.GetString("bIncludeFieldCustomer", resourceCulture);
            }
        }
        
        public static string bIncludeFieldSupplier {
            get {
                return ResourceManager.GetString("bIncludeFieldSupplier", resourceCulture);
            }
        }
        
        public static string bNext {
            get {
                return ResourceManager.GetString("bNext", resourceCulture);
            }
        }
        
        public static string Bookyear_Liste {
            get {
                return ResourceManager.GetString("Bookyear_Liste", resourceCulture);
            }
        }
        
        public static string Bookyear_Liste_err {
            get {
                return ResourceManager.GetString("Bookyear_Liste_err", resourceCulture);
            }
        }
        
        public static string bOpen {
            get {
                return ResourceManager.GetString("bOpen", resourceCulture);
            }
        }
        
        public static string bParam {
            get {
                return ResourceManager.GetString("bParam", resourceCulture);
            }
        }
        
        public static string bPrevious {
            get {
                return ResourceManager.GetString("bPrevious", resourceCulture);
            }
        }
        
        public static string bRepGen {
            get {
                return ResourceManager.GetString("bRepGen", resourceCulture);
            }
        }
        
        public static string bResolution {
            get {
                return ResourceManager.GetString("bResolution", resourceCulture);
            }
        }
        
        public static string bSave {
            get {
                return ResourceManager.GetString("bSave", resourceCulture);
            }
        }
        
        public static string bSaveParam {
            get {
                return ResourceManager.GetString("bSaveParam", resourceCulture);
            }
        }
        
        public static string bSupplierRemoove {
            get {
                return ResourceManager.GetString("bSupplierRemoove", resourceCulture);
            }
        }
        
        public static string bSupplierRemooveAll {
            get {
                return ResourceManager.GetString("bSupplierRemooveAll", resourceCulture);
            }
        }
        
        public static string bSupplierTransfert {
            get {
                return ResourceManager.GetString("bSupplierTransfert", resourceCulture);
            }
        }
        
        public static string bSupplierTransfertAll {
            get {
                return ResourceManager.GetString("bSupplierTransfertAll", resourceCulture);
            }
        }
        
        public static string btnCancel {
            get {
                return ResourceManager.GetString("btnCancel", resourceCulture);
            }
        }
        
        public static string btnNo {
            get {
                return ResourceManager.GetString("btnNo", resourceCulture);
            }
        }
        
        public static string btnOk {
            get {
                return ResourceManager.GetString("btnOk", resourceCulture);
            }
        }
        
        public static string btnYes {
            get {
                return ResourceManager.GetString("btnYes", resourceCulture);
            }
        }
        
        public static string bTva {
            get {
                return ResourceManager.GetString("bTva", resourceCulture);
            }
        }
        
        public static string bTxtFile {
            get {
                return ResourceManager.GetString("bTxtFile", resourceCulture);
            }
        }
        
        public static string Byp_Reclock {
            get {
                return ResourceManager.GetString("Byp_Reclock", resourceCulture);
            }
        }
        
        public static string cb_cancel {
            get {
                return ResourceManager.GetString("cb_cancel", resourceCulture);
            }
        }
        
        public static string cb_conv {
            get {
                return ResourceManager.GetString("cb_conv", resourceCulture);
            }
        }
        
        public static string cb_gen {
            get {
                return ResourceManager.GetString("cb_gen", resourceCulture);
            }
        }
        
        public static string cb_trans {
            get {
                return ResourceManager.GetString("cb_trans", resourceCulture);
            }
        }
        
        public static string cb_txt {
            get {
                return ResourceManager.GetString("cb_txt", resourceCulture);
            }
        }
        
        public static string cbError {
            get {
                return ResourceManager.GetString("cbError", resourceCulture);
            }
        }
        
        public static string cbErrorWithoutReso {
            get {
                return ResourceManager.GetString("cbErrorWithoutReso", resourceCulture);
            }
        }
        
        public static string cbiClient {
            get {
                return ResourceManager.GetString("cbiClient", resourceCulture);
            }
        }
        
        public static string cbiFour {
            get {
                return ResourceManager.GetString("cbiFour", resourceCulture);
            }
        }
        
        public static string cbWarning {
            get {
                return ResourceManager.GetString("cbWarning", resourceCulture);
            }
        }
        
        public static string cg_directory {
            get {
                return ResourceManager.GetString("cg_directory", resourceCulture);
            }
        }
        
        public static string cg_param_his {
            get {
                return ResourceManager.GetString("cg_param_his", resourceCulture);
            }
        }
        
        public static string cg_param_res {
            get {
                return ResourceManager.GetString("cg_param_res", resourceCulture);
            }
        }
        
        public static string cmbDutch {
            get {
                return ResourceManager.GetString("cmbDutch", resourceCulture);
            }
        }
        
        public static string cmbEnglish {
            get {
                return ResourceManager.GetString("cmbEnglish", resourceCulture);
            }
        }
        
        public static string cmbFrench {
            get {
                return ResourceManager.GetString("cmbFrench", resourceCulture);
            }
        }
        
        public static string ConnectionType_txt {
            get {
                return ResourceManager.GetString("ConnectionType_txt", resourceCulture);
            }
        }
        
        public static string copy_vatalt {
            get {
                return ResourceManager.GetString("copy_vatalt", resourceCulture);
            }
        }
        
        public static string copyingVatalt {
            get {
                return ResourceManager.GetString("copyingVatalt", resourceCulture);
            }
        }
        
        public static string Decl_TVA_Def_ACTPer {
            get {
                return ResourceManager.GetString("Decl_TVA_Def_ACTPer", resourceCulture);
            }
        }
        
        public static string Decl_TVA_Label {
            get {
                return ResourceManager.GetString("Decl_TVA_Label", resourceCulture);
            }
        }
        
        public static string del_quit {
            get {
                return ResourceManager.GetString("del_quit", resourceCulture);
            }
        }
        
        public static string Dir_Import {
            get {
                return ResourceManager.GetString("Dir_Import", resourceCulture);
            }
        }
        
        public static string Dossier_Liste {
            get {
                return ResourceManager.GetString("Dossier_Liste", resourceCulture);
            }
        }
        
        public static string Dossier_Liste_err {
            get {
                return ResourceManager.GetString("Dossier_Liste_err", resourceCulture);
            }
        }
        
        public static string err_def_acf {
            get {
                return ResourceManager.GetString("err_def_acf", resourceCulture);
            }
        }
        
        public static string err_def_act {
            get {
                return ResourceManager.GetString("err_def_act", resourceCulture);
            }
        }
        
        public static string err_def_ana {
            get {
                return ResourceManager.GetString("err_def_ana", resourceCulture);
            }
        }
        
        public static string err_def_anf {
            get {
                return ResourceManager.GetString("err_def_anf", resourceCulture);
            }
        }
        
        public static string err_def_ant {
            get {
                return ResourceManager.GetString("err_def_ant", resourceCulture);
            }
        }
        
        public static string err_def_csf {
            get {
                return ResourceManager.GetString("err_def_csf", resourceCulture);
            }
        }
        
        public static string err_def_curr {
            get {
                return ResourceManager.GetString("err_def_curr", resourceCulture);
            }
        }
        
        public static string err_def_dbk {
            get {
                return ResourceManager.GetString("err_def_dbk", resourceCulture);
            }
        }
        
        public static string err_def_err {
            get {
                return ResourceManager.GetString("err_def_err", resourceCulture);
            }
        }
        
        public static string err_def_other {
            get {
                return ResourceManager.GetString("err_def_other", resourceCulture);
            }
        }
        
        public static string err_def_param {
            get {
                return ResourceManager.GetString("err_def_param", resourceCulture);
            }
        }
        
        public static string err_def_root {
            get {
                return ResourceManager.GetString("err_def_root", resourceCulture);
            }
        }
        
        public static string err_def_sig {
            get {
                return ResourceManager.GetString("err_def_sig", resourceCulture);
            }
        }
        
        public static string err_def_tab {
            get {
                return ResourceManager.GetString("err_def_tab", resourceCulture);
            }
        }
        
        public static string err_def_war {
            get {
                return ResourceManager.GetString("err_def_war", resourceCulture);
            }
        }
        
        public static string err_test {
            get {
                return ResourceManager.GetString("err_test", resourceCulture);
            }
        }
        
        public static string errBookyear {
            get {
                return ResourceManager.GetString("errBookyear", resourceCulture);
            }
        }
        
        public static string errDate {
            get {
                return ResourceManager.GetString("errDate", resourceCulture);
            }
        }
        
        public static string errDir {
            get {
                return ResourceManager.GetString("errDir", resourceCulture);
            }
        }
        
        public static string errDirData {
            get {
                return ResourceManager.GetString("errDirData", resourceCulture);
            }
        }
        
        public static string errField {
            get {
                return ResourceManager.GetString("errField", resourceCulture);
            }
        }
        
        public static string errFieldExclude {
            get {
                return ResourceManager.GetString("errFieldExclude", resourceCulture);
            }
        }
        
        public static string errFolder {
            get {
                return ResourceManager.GetString("errFolder", resourceCulture);
            }
        }
        
        public static string errFormatFile {
            get {
                return ResourceManager.GetString("errFormatFile", resourceCulture);
            }
        }
        
        public static string errImport {
            get {
                return ResourceManager.GetString("errImport", resourceCulture);
            }
        }
        
        public static string errListBookyear {
            get {
                return ResourceManager.GetString("errListBookyear", resourceCulture);
            }
        }
        
        public static string errListFolder {
            get {
                return ResourceManager.GetString("errListFolder", resourceCulture);
            }
        }
        
        public static string errLogin {
            get {
                return ResourceManager.GetString("errLogin", resourceCulture);
            }
        }
        
        public static string errLogNotFound {
            get {
                return ResourceManager.GetString("errLogNotFound", resourceCulture);
            }
        }
        
        public static string errResolution {
            get {
                return ResourceManager.GetString("errResolution", resourceCulture);
            }
        }
        
        public static string errTva {
            get {
                return ResourceManager.GetString("errTva", resourceCulture);
            }
        }
        
        public static string errUsernameSoc {
            get {
                return ResourceManager.GetString("errUsernameSoc", resourceCulture);
            }
        }
        
        public static string Field_Exclude_cb {
            get {
                return ResourceManager.GetString("Field_Exclude_cb", resourceCulture);
            }
        }
        
        public static string File_Lock {
            get {
                return ResourceManager.GetString("File_Lock", resourceCulture);
            }
        }
        
        public static string fld_cli {
            get {
                return ResourceManager.GetString("fld_cli", resourceCulture);
            }
        }
        
        public static string fld_fou {
            get {
                return ResourceManager.GetString("fld_fou", resourceCulture);
            }
        }
        
        public static string fld_gen {
            get {
                return ResourceManager.GetString("fld_gen", resourceCulture);
            }
        }
        
        public static string fld_trans {
            get {
                return ResourceManager.GetString("fld_trans", resourceCulture);
            }
        }
        
        public static string fra_imporInf {
            get {
                return ResourceManager.GetString("fra_imporInf", resourceCulture);
            }
        }
        
        public static string fra_loginSoc {
            get {
                return ResourceManager.GetString("fra_loginSoc", resourceCulture);
            }
        }
        
        public static string fra_loginUsr {
            get {
                return ResourceManager.GetString("fra_loginUsr", resourceCulture);
            }
        }
        
        public static string fra_loginUsr1 {
            get {
                return ResourceManager.GetString("fra_loginUsr1", resourceCulture);
            }
        }
        
        public static string Frm_ZonOpt {
            get {
                return ResourceManager.GetString("Frm_ZonOpt", resourceCulture);
            }
        }
        
        public static string guide {
            get {
                return ResourceManager.GetString("guide", resourceCulture);
            }
        }
        
        public static string hAccount {
            get {
                return ResourceManager.GetString("hAccount", resourceCulture);
            }
        }
        
        public static string hClient {
            get {
                return ResourceManager.GetString("hClient", resourceCulture);
            }
        }
        
        public static string hisLayoutS001 {
            get {
                return ResourceManager.GetString("hisLayoutS001", resourceCulture);
            }
        }
        
        public static string hisLayoutS002 {
            get {
                return ResourceManager.GetString("hisLayoutS002", resourceCulture);
            }
        }
        
        public static string hisLayoutS003 {
            get {
                return ResourceManager.GetString("hisLayoutS003", resourceCulture);
            }
        }
        
        public static string hisLayoutS004 {
            get {
                return ResourceManager.GetString("hisLayoutS004", resourceCulture);
            }
        }
        
        public static string hisLayoutS005 {
            get {
                return ResourceManager.GetString("hisLayoutS005", resourceCulture);
            }
        }
        
        public static string hisLayoutS006 {
            get {
                return ResourceManager.GetString("hisLayoutS006", resourceCulture);
            }
        }
        
        public static string hisLayoutS007 {
            get {
                return ResourceManager.GetString("hisLayoutS007", resourceCulture);
            }
        }
        
        public static string hisLayoutS008 {
            get {
                return ResourceManager.GetString("hisLayoutS008", resourceCulture);
            }
        }
        
        public static string hisLayoutS010 {
            get {
                return ResourceManager.GetString("hisLayoutS010", resourceCulture);
            }
        }
        
        public static string hisLayoutS011 {
            get {
                return ResourceManager.GetString("hisLayoutS011", resourceCulture);
            }
        }
        
        public static string hisLayoutS012 {
            get {
                return ResourceManager.GetString("hisLayoutS012", resourceCulture);
            }
        }
        
        public static string hisLayoutS013 {
            get {
                return ResourceManager.GetString("hisLayoutS013", resourceCulture);
            }
        }
        
        public static string hisLayoutS014 {
            get {
                return ResourceManager.GetString("hisLayoutS014", resourceCulture);
            }
        }
        
        public static string hSupplier {
            get {
                return ResourceManager.GetString("hSupplier", resourceCulture);
            }
        }
        
        public static string Information_soc_txt {
            get {
                return ResourceManager.GetString("Information_soc_txt", resourceCulture);
            }
        }
        
        public static string initDemo {
            get {
                return ResourceManager.GetString("initDemo", resourceCulture);
            }
        }
        
        public static string initLocal {
            get {
                return ResourceManager.GetString("initLocal", resourceCulture);
            }
        }
        
        public static string logField {
            get {
                return ResourceManager.GetString("logField", resourceCulture);
            }
        }
        
        public static string mb_import {
            get {
                return ResourceManager.GetString("mb_import", resourceCulture);
            }
        }
        
        public static string mb_language {
            get {
                return ResourceManager.GetString("mb_language", resourceCulture);
            }
        }
        
        public static string mb_login {
            get {
                return ResourceManager.GetString("mb_login", resourceCulture);
            }
        }
        
        public static string mb_logout {
            get {
                return ResourceManager.GetString("mb_logout", resourceCulture);
            }
        }
        
        public static string mb_quit {
            get {
                return ResourceManager.GetString("mb_quit", resourceCulture);
            }
        }
        
        public static string mb_test {
            get {
                return ResourceManager.GetString("mb_test", resourceCulture);
            }
        }
        
        public static string mbErrorDirectory {
            get {
                return ResourceManager.GetString("mbErrorDirectory", resourceCulture);
            }
        }
        
        public static string mbErrorFile {
            get {
                return ResourceManager.GetString("mbErrorFile", resourceCulture);
            }
        }
        
        public static string mbErrorRep {
            get {
                return ResourceManager.GetString("mbErrorRep", resourceCulture);
            }
        }
        
        public static string mbExist {
            get {
                return ResourceManager.GetString("mbExist", resourceCulture);
            }
        }
        
        public static string mbMoove {
            get {
                return ResourceManager.GetString("mbMoove", resourceCulture);
            }
        }
        
        public static string mbOk {
            get {
                return ResourceManager.GetString("mbOk", resourceCulture);
            }
        }
        
        public static string msg_DirImport_Err1 {
            get {
                return ResourceManager.GetString("msg_DirImport_Err1", resourceCulture);
            }
        }
        
        public static string msg_DirImport_Err2 {
            get {
                return ResourceManager.GetString("msg_DirImport_Err2", resourceCulture);
            }
        }
        
        public static string msg_login {
            get {
                return ResourceManager.GetString("msg_login", resourceCulture);
            }
        }
        
        public static string msg_logs {
            get {
                return ResourceManager.GetString("msg_logs", resourceCulture);
            }
        }
        
        public static string msg_openbkj {
            get {
                return ResourceManager.GetString("msg_openbkj", resourceCulture);
            }
        }
        
        public static string msg_opendoc {
            get {
                return ResourceManager.GetString("msg_opendoc", resourceCulture);
            }
        }
        
        public static string msg_quit {
            get {
                return ResourceManager.GetString("msg_quit", resourceCulture);
            }
        }
        
        public static string msgInit {
            get {
                return ResourceManager.GetString("msgInit", resourceCulture);
            }
        }
        
        public static string msgNoData {
            get {
                return ResourceManager.GetString("msgNoData", resourceCulture);
            }
        }
        
        public static string msgParamSave {
            get {
                return ResourceManager.GetString("msgParamSave", resourceCulture);
            }
        }
        
        public static string msgSetdef {
            get {
                return ResourceManager.GetString("msgSetdef", resourceCulture);
            }
        }
        
        public static string opBky {
            get {
                return ResourceManager.GetString("opBky", resourceCulture);
            }
        }
        
        public static string opClo {
            get {
                return ResourceManager.GetString("opClo", resourceCulture);
            }
        }
        
        public static string opFatals {
            get {
                return ResourceManager.GetString("opFatals", resourceCulture);
            }
        }
        
        public static string opImport {
            get {
                return ResourceManager.GetString("opImport", resourceCulture);
            }
        }
        
        public static string opInit {
            get {
                return ResourceManager.GetString("opInit", resourceCulture);
            }
        }
        
        public static string opLogin {
            get {
                return ResourceManager.GetString("opLogin", resourceCulture);
            }
        }
        
        public static string opOpen {
            get {
                return ResourceManager.GetString("opOpen", resourceCulture);
            }
        }
        
        public static string opPer {
            get {
                return ResourceManager.GetString("opPer", resourceCulture);
            }
        }
        
        public static string opResolve {
            get {
                return ResourceManager.GetString("opResolve", resourceCulture);
            }
        }
        
        public static string opSaveparam {
            get {
                return ResourceManager.GetString("opSaveparam", resourceCulture);
            }
        }
        
        public static string opTest {
            get {
                return ResourceManager.GetString("opTest", resourceCulture);
            }
        }
        
        public static string opWarnings {
            get {
                return ResourceManager.GetString("opWarnings", resourceCulture);
            }
        }
        
        public static string prop_dos_path {
            get {
                return ResourceManager.GetString("prop_dos_path", resourceCulture);
            }
        }
        
        public static string Restore_Lang {
            get {
                return ResourceManager.GetString("Restore_Lang", resourceCulture);
            }
        }
        
        public static string sb_error {
            get {
                return ResourceManager.GetString("sb_error", resourceCulture);
            }
        }
        
        public static string sb_warnings {
            get {
                return ResourceManager.GetString("sb_warnings", resourceCulture);
            }
        }
        
        public static string sc_div_chkhis {
            get {
                return ResourceManager.GetString("sc_div_chkhis", resourceCulture);
            }
        }
        
        public static string sc_div_chkres {
            get {
                return ResourceManager.GetString("sc_div_chkres", resourceCulture);
            }
        }
        
        public static string sc_div_name {
            get {
                return ResourceManager.GetString("sc_div_name", resourceCulture);
            }
        }
        
        public static string sc_field {
            get {
                return ResourceManager.GetString("sc_field", resourceCulture);
            }
        }
        
        public static string sc_per_cad {
            get {
                return ResourceManager.GetString("sc_per_cad", resourceCulture);
            }
        }
        
        public static string sc_per_nam {
            get {
                return ResourceManager.GetString("sc_per_nam", resourceCulture);
            }
        }
        
        public static string sc_res_des {
            get {
                return ResourceManager.GetString("sc_res_des", resourceCulture);
            }
        }
        
        public static string sc_res_sol {
            get {
                return ResourceManager.GetString("sc_res_sol", resourceCulture);
            }
        }
        
        public static string sc_vat_cent {
            get {
                return ResourceManager.GetString("sc_vat_cent", resourceCulture);
            }
        }
        
        public static string sc_vat_code {
            get {
                return ResourceManager.GetString("sc_vat_code", resourceCulture);
            }
        }
        
        public static string sc_vat_int {
            get {
                return ResourceManager.GetString("sc_vat_int", resourceCulture);
            }
        }
        
        public static string sc_vat_tax {
            get {
                return ResourceManager.GetString("sc_vat_tax", resourceCulture);
            }
        }
        
        public static string sc_vat_vat {
            get {
                return ResourceManager.GetString("sc_vat_vat", resourceCulture);
            }
        }
        
        public static string soc_ana {
            get {
                return ResourceManager.GetString("soc_ana", resourceCulture);
            }
        }
        
        public static string tActionError {
            get {
                return ResourceManager.GetString("tActionError", resourceCulture);
            }
        }
        
        public static string tb_div {
            get {
                return ResourceManager.GetString("tb_div", resourceCulture);
            }
        }
        
        public static string tb_err {
            get {
                return ResourceManager.GetString("tb_err", resourceCulture);
            }
        }
        
        public static string tb_op {
            get {
                return ResourceManager.GetString("tb_op", resourceCulture);
            }
        }
        
        public static string tb_prop {
            get {
                return ResourceManager.GetString("tb_prop", resourceCulture);
            }
        }
        
        public static string tb_res {
            get {
                return ResourceManager.GetString("tb_res", resourceCulture);
            }
        }
        
        public static string tb_war {
            get {
                return ResourceManager.GetString("tb_war", resourceCulture);
            }
        }
        
        public static string tBookyear {
            get {
                return ResourceManager.GetString("tBookyear", resourceCulture);
            }
        }
        
        public static string tbSocAna {
            get {
                return ResourceManager.GetString("tbSocAna", resourceCulture);
            }
        }
        
        public static string tCodeError {
            get {
                return ResourceManager.GetString("tCodeError", resourceCulture);
            }
        }
        
        public static string tConnectionHeader {
            get {
                return ResourceManager.GetString("tConnectionHeader", resourceCulture);
            }
        }
        
        public static string tConnectionInfo {
            get {
                return ResourceManager.GetString("tConnectionInfo", resourceCulture);
            }
        }
        
        public static string tCpt {
            get {
                return ResourceManager.GetString("tCpt", resourceCulture);
            }
        }
        
        public static string tCsv {
            get {
                return ResourceManager.GetString("tCsv", resourceCulture);
            }
        }
        
        public static string tCubic {
            get {
                return ResourceManager.GetString("tCubic", resourceCulture);
            }
        }
        
        public static string tDate {
            get {
                return ResourceManager.GetString("tDate", resourceCulture);
            }
        }
        
        public static string tDbf {
            get {
                return ResourceManager.GetString("tDbf", resourceCulture);
            }
        }
        
        public static string tDefaultPeriod {
            get {
                return ResourceManager.GetString("tDefaultPeriod", resourceCulture);
            }
        }
        
        public static string tDescriptionError {
            get {
                return ResourceManager.GetString("tDescriptionError", resourceCulture);
            }
        }
        
        public static string tExclude {
            get {
                return ResourceManager.GetString("tExclude", resourceCulture);
            }
        }
        
        public static string tFileError {
            get {
                return ResourceManager.GetString("tFileError", resourceCulture);
            }
        }
        
        public static string tFilename {
            get {
                return ResourceManager.GetString("tFilename", resourceCulture);
            }
        }
        
        public static string tFileToTransform {
            get {
                return ResourceManager.GetString("tFileToTransform", resourceCulture);
            }
        }
        
        public static string tFolder {
            get {
                return ResourceManager.GetString("tFolder", resourceCulture);
            }
        }
        
        public static string tFormatFile {
            get {
                return ResourceManager.GetString("tFormatFile", resourceCulture);
            }
        }
        
        public static string tGuideWelcome {
            get {
                return ResourceManager.GetString("tGuideWelcome", resourceCulture);
            }
        }
        
        public static string tHisto {
            get {
                return ResourceManager.GetString("tHisto", resourceCulture);
            }
        }
        
        public static string tImportationHeader {
            get {
                return ResourceManager.GetString("tImportationHeader", resourceCulture);
            }
        }
        
        public static string tImportOk {
            get {
                return ResourceManager.GetString("tImportOk", resourceCulture);
            }
        }
        
        public static string tInformationInjection {
            get {
                return ResourceManager.GetString("tInformationInjection", resourceCulture);
            }
        }
        
        public static string tInfoSoc {
            get {
                return ResourceManager.GetString("tInfoSoc", resourceCulture);
            }
        }
        
        public static string tLogExplication {
            get {
                return ResourceManager.GetString("tLogExplication", resourceCulture);
            }
        }
        
        public static string tLogGenerated {
            get {
                return ResourceManager.GetString("tLogGenerated", resourceCulture);
            }
        }
        
        public static string tNoError {
            get {
                return ResourceManager.GetString("tNoError", resourceCulture);
            }
        }
        
        public static string tParam {
            get {
                return ResourceManager.GetString("tParam", resourceCulture);
            }
        }
        
        public static string tParam0 {
            get {
                return ResourceManager.GetString("tParam0", resourceCulture);
            }
        }
        
        public static string tParam1 {
            get {
                return ResourceManager.GetString("tParam1", resourceCulture);
            }
        }
        
        public static string tParam2 {
            get {
                return ResourceManager.GetString("tParam2", resourceCulture);
            }
        }
        
        public static string tParam5 {
            get {
                return ResourceManager.GetString("tParam5", resourceCulture);
            }
        }
        
        public static string tParam6 {
            get {
                return ResourceManager.GetString("tParam6", resourceCulture);
            }
        }
        
        public static string tParam7 {
            get {
                return ResourceManager.GetString("tParam7", resourceCulture);
            }
        }
        
        public static string tParam8 {
            get {
                return ResourceManager.GetString("tParam8", resourceCulture);
            }
        }
        
        public static string tParamHeader {
            get {
                return ResourceManager.GetString("tParamHeader", resourceCulture);
            }
        }
        
        public static string tPassword {
            get {
                return ResourceManager.GetString("tPassword", resourceCulture);
            }
        }
        
        public static string tPeriod {
            get {
                return ResourceManager.GetString("tPeriod", resourceCulture);
            }
        }
        
        public static string tRateTva {
            get {
                return ResourceManager.GetString("tRateTva", resourceCulture);
            }
        }
        
        public static string tRepGen {
            get {
                return ResourceManager.GetString("tRepGen", resourceCulture);
            }
        }
        
        public static string tReso {
            get {
                return ResourceManager.GetString("tReso", resourceCulture);
            }
        }
        
        public static string tSdf {
            get {
                return ResourceManager.GetString("tSdf", resourceCulture);
            }
        }
        
        public static string tSoc {
            get {
                return ResourceManager.GetString("tSoc", resourceCulture);
            }
        }
        
        public static string tTestHeader {
            get {
                return ResourceManager.GetString("tTestHeader", resourceCulture);
            }
        }
        
        public static string tTvaCentral {
            get {
                return ResourceManager.GetString("tTvaCentral", resourceCulture);
            }
        }
        
        public static string tTvaCode {
            get {
                return ResourceManager.GetString("tTvaCode", resourceCulture);
            }
        }
        
        public static string tTvaResult {
            get {
                return ResourceManager.GetString("tTvaResult", resourceCulture);
            }
        }
        
        public static string tTxt {
            get {
                return ResourceManager.GetString("tTxt", resourceCulture);
            }
        }
        
        public static string tTxtFile {
            get {
                return ResourceManager.GetString("tTxtFile", resourceCulture);
            }
        }
        
        public static string tTypeError {
            get {
                return ResourceManager.GetString("tTypeError", resourceCulture);
            }
        }
        
        public static string tUsername {
            get {
                return ResourceManager.GetString("tUsername", resourceCulture);
            }
        }
        
        public static string tWelcome {
            get {
                return ResourceManager.GetString("tWelcome", resourceCulture);
            }
        }
        
        public static string tWorkingDir {
            get {
                return ResourceManager.GetString("tWorkingDir", resourceCulture);
            }
        }
        
        public static string Zon_Opt_Err {
            get {
                return ResourceManager.GetString("Zon_Opt_Err", resourceCulture);
            }
        }
    }
}
