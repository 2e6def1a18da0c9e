/*
 * Runs each post processor on the example robot and compares the written file with an exact
 * expected text. A Windows Forms timer answers the folder dialog: it finds the modal form, sets
 * the path through reflection and clicks OK or Cancel. Run and ExecuteWithDialog give every test a
 * fresh empty folder. Cancel and refusal through the start are checked to leave that folder empty.
 * URTests.cs holds the UR half of this partial class.
 */
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using PostProcessorAddon;
using PostProcessorAddon.RobotLanguages;
using Xunit;

namespace PostProcessorAddon.Tests
{
    /// <summary>
    /// Each post processor runs behind the licence check, on the example's robot program, and the real folder dialog
    /// is answered from a timer on the test thread.
    /// </summary>
    public partial class PostProcessorTests
    {
        /// <summary>
        /// Every test runs in a culture that writes a comma as the decimal point, which the programs must not follow.
        /// </summary>
        public PostProcessorTests()
        {
            // xUnit makes a new instance for each test, so this culture is set before every test
            // body.
            CultureInfo.CurrentCulture = new CultureInfo("de-DE");
        }

        /// <summary>
        /// Answers the modal folder dialog with the folder, by OK or by Cancel.
        /// </summary>
        private static bool ExecuteWithDialog(Func<bool> execute, string folder, bool accept)
        {
            // A Windows Forms timer ticks on this thread's message loop, so it still fires while
            // execute() is blocked inside the modal dialog's loop.
            using (Timer timer = new Timer() { Interval = 100 })
            {
                timer.Tick += (sender, e) =>
                {
                    // Returns while no modal form is open yet, so the timer keeps ticking until
                    // the dialog shows.
                    Form form = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.Modal);
                    if (form == null)
                        return;
                    // Stopped before the click so a later tick cannot answer another dialog.
                    timer.Stop();
                    // Reads the form's private "owner" field. GetField gives null if no such field
                    // exists, and the cast throws if the field holds any other type.
                    FolderBrowserDialog dialog = (FolderBrowserDialog)form.GetType().GetField("owner", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form);
                    // The path is set before the button click so the dialog's result already
                    // carries it.
                    dialog.SelectedPath = folder;
                    (accept ? form.AcceptButton : form.CancelButton).PerformClick();
                };
                timer.Start();
                // The timer must be started before this blocking call, and the using disposes it
                // once the call returns.
                return execute();
            }
        }

        /// <summary>
        /// A random name under the temp path, created empty, so that listing the folder's files
        /// shows only what the processor wrote.
        /// </summary>
        private static string NewFolder()
        {
            string folder = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            Directory.CreateDirectory(folder);
            return folder;
        }

        private static IPostProcessor Find(string postProcessorName)
        {
            // Single throws if no post processor, or more than one, has the name.
            return new PostProcessorAddonStart().PostProcessors.Single(p => p.Name == postProcessorName);
        }

        /// <summary>
        /// Runs the start's post processor of that name behind the licence check and returns the folder it wrote to.
        /// </summary>
        private static string Run(string postProcessorName)
        {
            string folder = NewFolder();
            IPostProcessor postProcessor = Find(postProcessorName);
            Assert.True(ExecuteWithDialog(() => postProcessor.ExecuteProcess(Example.Program.BuildRobot()), folder, true));
            return folder;
        }

        [Fact]
        public void KawasakiWritesEachRoutineOnceWithBlocksAndAllJoints()
        {
            // Expected text is joined with "\r\n", and the final "" makes the file end in a line
            // break. Joint moves use a bare speed number, while linear moves use MM/MIN. The path
            // lines P3 and P4 have no leading indent. The .JOINTS section ends the file with six
            // joint values per point. The delays print "0.5" despite the comma-decimal culture.
            string text = File.ReadAllText(Path.Combine(Run("Kawasaki"), "program.pg"));

            Assert.Equal(string.Join("\r\n",
                ".PROGRAM main", "  ;pick and place",
                "  speed 50 always", "  accuracy 0 always", "  JMOVE #pP1",
                "  speed 750 MM/MIN always", "  accuracy 12 always", "  LMOVE #pP2",
                "  speed 500 MM/MIN always", "accuracy 0 always", "LMOVE #pPathP3", "speed 250 MM/MIN always", "accuracy 5 always", "LMOVE #pPathP4",
                "  SetDO do1,1;", "  WaitDI di2,1;", "  DELAY 0.5",
                "  IF part == 1 THEN ", "    speed 750 MM/MIN always", "  accuracy 12 always", "  LMOVE #pP5", "  ELSE", "    SetDO do3,0;", "  END",
                "  WHILE count < 3 DO", "    speed 50 always", "  accuracy 0 always", "  JMOVE #pP6", "    DELAY 1", "  END",
                "  CALL PICK_UP", ".END", "",
                ".PROGRAM pick_up()", "  table.uframe:=PoseMult(table.uframe,[[0,0,100],[1,0,0,0]]);",
                "  gripper.tframe:=PoseMult(gripper.tframe,[[0,0,50],[1,0,0,0]]);", "  speed 200 MM/MIN always", "  LMOVE #pP7", "  SetDO do1,0;", ".END",
                ".JOINTS", "#pP1 0 30 -15 100 60 -45", "#pP2 10 35 -20 0 55 90", "#pPathP3 15 35 -20 0 55 90", "#pPathP4 25 35 -20 0 55 90",
                "#pP5 -45 40 -10 0 60 180", "#pP6 20 10 5 0 30 0", "#pP7 -20 45 -10 0 50 160", ".END", ""), text);
        }

        [Fact]
        public void CancelReturnsFalseAndWritesNothing()
        {
            // The folder name is passed as the message so a failure names the post processor.
            foreach (IPostProcessor postProcessor in new PostProcessorAddonStart().PostProcessors)
            {
                string folder = NewFolder();
                Assert.False(ExecuteWithDialog(() => postProcessor.ExecuteProcess(Example.Program.BuildRobot()), folder, false), postProcessor.Name);
                Assert.Empty(Directory.GetFiles(folder));
            }
        }

        [Fact]
        public void StartRefusesThroughTheLicenceAndWritesNothing()
        {
            foreach (IPostProcessor postProcessor in new PostProcessorAddonStart().PostProcessors)
            {
                string folder = NewFolder();
                // Here the call goes through the start by name rather than straight to the
                // processor, and the refusal surfaces as a TypeInitializationException. The dialog
                // is still answered with OK, yet nothing may be written.
                Assert.Throws<TypeInitializationException>(() => ExecuteWithDialog(() => new PostProcessorAddonStart().ExecuteProcess(postProcessor.Name, Example.Program.BuildRobot()), folder, true));
                Assert.Empty(Directory.GetFiles(folder));
            }
        }
    }
}
