// Stand-in for the licence component (the LicProtector COM library), which can't be had here: the members that
// LicenceHelper calls, and every check refuses.
using System;

namespace LicProtector
{
    public enum LPStatusEXE500 { lpLicencePassed, lpInvalidLicence }

    public class LicProtectorEXE500
    {
        public bool ShowWAStartPage { get; set; }
        public int SecurityLevel { get; set; }
        public bool CheckSysdateChanged { get; set; }
        public bool UseMAPI { get; set; }

        public LPStatusEXE500 PrepareAdvanced(string licenceFile, string readKey) { return LPStatusEXE500.lpInvalidLicence; }

        public LPStatusEXE500 PrepareAndCheck(string licenceFile, string readKey, string modulID, string moduleKey, bool showDialog, bool silent, ref string message)
        {
            return LPStatusEXE500.lpInvalidLicence;
        }

        public bool ExistsModule(string modulID) { return false; }

        public LPStatusEXE500 AddModule(string modulID, string moduleName, int licenceType, int quantity, bool isDemo, DateTime expiry, int days, DateTime lastUse, string tag, bool active, int option1, int option2, int option3, int option4)
        {
            return LPStatusEXE500.lpInvalidLicence;
        }

        public void Quit() { }
        public void SetOpenShareMode(int mode) { }
        public void SetLanguage(string language) { }
        public void SetRegisterLanguages(string languages) { }
        public void SetLicViewerButton(int button, int mode) { }
        public void ShowLicViewer() { }

        public void SetRegisterSettings(string image, bool flag1, bool flag2, string company, string product, bool flag3, bool flag4, string email, string text1, bool flag5, string phone, bool flag6, string fax,
            string registrationText, int option1, string productUrl, string helpUrl, string text2, int option2, int option3, string supportEmail, bool flag7)
        {
        }
    }
}
