using System.Collections.Generic;
using PostProcessorAddon.Licence;
using PostProcessorAddon.RobotLanguages;
using VisualComponents.Create3D;

namespace PostProcessorAddon
{
    /// <summary>
    /// The class the host creates when it loads the add-on. It offers one post processor per controller brand, and
    /// runs one only when the licence holds its module.
    /// </summary>
    public class PostProcessorAddonStart
    {
        public List<IPostProcessor> PostProcessors { get; } = new List<IPostProcessor>()
        {
            new PostProcessor<ABBLanguage, ABBInterpreter, ABBSettings>() { Name = "ABB", NameExt = "RAPID", ModulID = "PPABB", Tag = "ABB" },
            new PostProcessor<FanucLanguage, FanucInterpreter, FanucSettings>() { Name = "Fanuc", NameExt = "TP", ModulID = "PPFANUC", Tag = "Fanuc" },
            new PostProcessor<KawasakiLanguage, KawasakiInterpreter, KawasakiSettings>() { Name = "Kawasaki", NameExt = "AS", ModulID = "PPKAWASAKI", Tag = "Kawasaki" },
            new PostProcessor<KUKALanguage, KUKAInterpreter, KUKASettings>() { Name = "KUKA", NameExt = "KRL", ModulID = "PPKUKA", Tag = "KUKA" },
            new PostProcessor<URLanguage, URInterpreter, URSettings>() { Name = "UR", NameExt = "URScript", ModulID = "PPUR", Tag = "UR" },
        };

        /// <summary>
        /// Runs the post processor of that name on the robot; false when the licence refuses or the user cancels.
        /// </summary>
        public bool ExecuteProcess(string postProcessorName, IRobot robot)
        {
            IPostProcessor postProcessor = PostProcessors.Find(p => p.Name == postProcessorName);
            if (!LicenceHelper.CheckForModuleAndCreateExtension(postProcessor.ModulID, postProcessor.Name, postProcessor.Tag))
                return false;
            if (!LicenceHelper.CheckLicence(postProcessor.ModulID, postProcessor.Name))
                return false;
            return postProcessor.ExecuteProcess(robot);
        }

        public void ShowLicenceViewer()
        {
            LicenceHelper.ShowLicViewer();
        }
    }
}
