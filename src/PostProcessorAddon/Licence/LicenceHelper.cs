/*
 * Wraps one COM licensing object, created from a CLSID, to work with a licence file kept under the
 * common documents folder. CheckForModuleAndCreateExtension opens the file and adds the given
 * module when it is not yet present. CheckLicence sets registration options and then validates the
 * module. ShowLicViewer opens the licence viewer. Every path through these methods ends by calling
 * Quit on the shared object, and both check methods keep the latest status in a static field and
 * return true only when it equals lpLicencePassed.
 */
using System;
using System.Runtime.InteropServices;
using LicProtector;
using VisualComponents.UX.Shared;

namespace PostProcessorAddon.Licence
{
    public static class LicenceHelper
    {
        private static string sLicPath = Environment.GetFolderPath(Environment.SpecialFolder.CommonDocuments) + @"\LANLAREL\PostProcessorAddon.lic ";
        private static string sReadKey = "<LICENCE_READ_KEY>";
        /// <summary>
        /// Built in the static initializer, so every method reuses this one instance; if creation
        /// throws, the first use of the class fails with a TypeInitializationException.
        /// </summary>
        private static LicProtectorEXE500 lic =
            (LicProtectorEXE500)Activator.CreateInstance(Marshal.GetTypeFromCLSID(new Guid("EA53C73A-6402-4498-82BF-5E4E106DA678")));
        /// <summary>
        /// Latest status from the library, shared by both check methods, which each overwrite it
        /// before testing it.
        /// </summary>
        private static LPStatusEXE500 result;

        public static bool CheckForModuleAndCreateExtension(string modulID, string moduleName, string tag)
        {
            try
            {
                result = lic.PrepareAdvanced(sLicPath, sReadKey);  
                
                // A licence that fails to open returns here, so AddModule is only reached after
                // PrepareAdvanced has passed.
                if (result != LPStatusEXE500.lpLicencePassed)
                {
                    lic.Quit();
                    return false;

                }
                if (!lic.ExistsModule(modulID))
                {
                    // This overwrites result with the AddModule status, which the test after the
                    // try then decides on; when the module already exists, result keeps the
                    // passing status from PrepareAdvanced.
                    result = lic.AddModule(modulID, moduleName, 4, 1, true, DateTime.MinValue, 7, DateTime.MinValue, tag, true, 0, 1, 2, 1);
                }
            }
            catch (Exception ex)
            {

                // Any exception from the library is shown to the user with its stack trace and
                // turned into a false result, after releasing the object.
                VcMessageBox.Show(ex.StackTrace, true); 
                lic.Quit();
                return false; 
            }

            // Reached with either the PrepareAdvanced or the AddModule status, depending on
            // whether the module had to be added.
            if (result!= LPStatusEXE500.lpLicencePassed)
            { 
                lic.Quit();
                return false; 
            }
            lic.Quit();
            return true;

        }

        public static bool CheckLicence(string modulID, string moduleName)
        {
            // Starts from a failing status, so only the assignment from PrepareAndCheck can make
            // this call pass.
            result = LPStatusEXE500.lpInvalidLicence;
            string message = string.Empty;
            try
            {
                // Language, security and registration options are set on the shared object here,
                // before PrepareAndCheck runs on it.
                lic.SetOpenShareMode(0);
                lic.ShowWAStartPage = true;
                lic.SecurityLevel = 1;
                lic.SetLanguage("0");
                lic.SetRegisterLanguages("1;2;3;4;6;7;8;9;10;11;12;13;14");
                lic.CheckSysdateChanged = true;
                lic.UseMAPI = true;
                lic.SetRegisterSettings(@"C:\Program Files (x86)\Licence Protector 5\EasyGo\registration images\registration-image3.jpg",
                    true, true, "Example Automation Ltd", "den " + moduleName + " - Postprozessor",
                    true, true, "support@vendor.example", "", false, "+00 000/000000", false, "+00 000/000001",
                    "Your registration information is sent to our Activation Center. Please allow 1 to 2 business days to send an unlock key.",
                    0, "https://www.vendor.example/products/simulation-software/",
                    "http://www.helpserver.biz/onlinehelp/lp/easygo/3.0/activationhelp/index.html",
                    "",
                    1, 
                    1,
                    "support@vendor.example",
                    false);

                
                // Validates the module against the licence file; message is passed by reference,
                // and only an lpLicencePassed status counts as success below.
                result = lic.PrepareAndCheck(sLicPath, sReadKey, modulID, "", false ,false, ref message);

                
                
            }
            catch (Exception ex)
            {

                VcMessageBox.Show(ex.StackTrace, true); 
                lic.Quit();
                return false;
            }

            if (result != LPStatusEXE500.lpLicencePassed)
            {
                lic.Quit();

                return false;
            }

            lic.Quit();
            return true;
        }
        /// <summary>
        /// Uses the same path and key as the check methods and releases the object with Quit once
        /// the viewer call returns.
        /// </summary>
        public static void ShowLicViewer()
        {
            lic.PrepareAdvanced(sLicPath, sReadKey);

            lic.SetLicViewerButton(3, 0);

            lic.ShowLicViewer();

            lic.Quit();
        }
    }
}
