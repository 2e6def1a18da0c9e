/*
 * Tests the Fanuc output. The first test reads main.ls and pick_up.ls from the folder Run returns
 * for "Fanuc" and expects one TP program per routine. Each program holds the motion and logic
 * lines under /MN, then a /POS block for each point the routine moves to. The second test feeds
 * four linear moves through one FanucLanguage, which must keep the last tool and frame across
 * calls so that it writes their numbers only when they change.
 */
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using PostProcessorAddon.RobotLanguages;
using VisualComponents.Create3D;
using Xunit;

namespace PostProcessorAddon.Tests
{
    public partial class PostProcessorTests
    {
        [Fact]
        public void FanucWritesOneTpProgramPerRoutine()
        {
            string folder = Run("Fanuc");
            string main = File.ReadAllText(Path.Combine(folder, "main.ls"));
            string pick = File.ReadAllText(Path.Combine(folder, "pick_up.ls"));

            Assert.StartsWith("/PROG main\r\n/ATTR\r\n", main);
            // With no tool or base set, UTOOL_NUM and UFRAME_NUM 1 are written once, at the start.
            // Joint speed 0.5 becomes 50%, MaxSpeed is written as given in mm/sec, and every move
            // here ends FINE. The condition part == 1 becomes ($part = 1), and a delay of 0.5 is
            // written with two decimals.
            Assert.Contains(string.Join("\r\n", "FILE_NAME =main;", "VERSION = 0;", "/MN",
                "    :  !pick and place ;", "    :  UTOOL_NUM[GP1]=1 ;", "    :  UFRAME_NUM[GP1]=1 ;",
                "    :J P[1] 50% FINE    ;", "    :L P[2] 750mm/sec FINE    ;", "    :L P[3] 500mm/sec FINE    ;", "    :L P[4] 250mm/sec FINE    ;",
                "    :  DO[1]=ON ;", "    :  WAIT DI[2]=ON    ;", "    :  WAIT   0.50(sec) ;",
                "    :  IF ($part = 1) THEN ;", "    :L P[5] 750mm/sec FINE    ;", "    :  ELSE ;", "    :  DO[3]=OFF ;", "    :  ENDIF ;",
                "    :  WHILE ($count < 3) DO ;", "    :J P[6] 50% FINE    ;", "    :  WAIT   1.00(sec) ;", "    :  ENDWHILE ;",
                "    :  CALL pick_up    ;", "/POS", "P[1]{", "   GP1:", "\tUF : 1, UT : 1,\t\tCONFIG : 'N U T, 0, 0, 0',",
                "\tX =   500.000  mm,\tY =     0.000  mm,\tZ =   600.000  mm,", "\tW =   180.000 deg,\tP =     0.000 deg,\tR =     0.000 deg", "};", "P[2]{"), main);
            // \d matches a single digit, which covers P[1] to P[6]. Each point of main gets
            // exactly one block, and P[7] goes only to pick_up.ls.
            Assert.Equal(new[] { "P[1]{", "P[2]{", "P[3]{", "P[4]{", "P[5]{", "P[6]{" }, Regex.Matches(main, @"^P\[\d\]\{", RegexOptions.Multiline).Cast<Match>().Select(m => m.Value));
            Assert.EndsWith("};\r\n/END\r\n", main);
            Assert.StartsWith("/PROG pick_up\r\n", pick);
            // P[7] keeps the number from its name in the subroutine's file, and no UTOOL_NUM or
            // UFRAME_NUM line is written before its move.
            Assert.EndsWith(string.Join("\r\n", "/MN", "    :L P[7] 200mm/sec FINE    ;", "    :  DO[1]=OFF ;", "/POS", "P[7]{", "   GP1:",
                "\tUF : 1, UT : 1,\t\tCONFIG : 'N U T, 0, 0, 0',", "\tX =   500.000  mm,\tY =  -200.000  mm,\tZ =   300.000  mm,",
                "\tW =   180.000 deg,\tP =     0.000 deg,\tR =     0.000 deg", "};", "/END", ""), pick);
        }

        [Fact]
        public void FanucWritesToolAndFrameNumbersOnlyWhenTheyChange()
        {
            FanucLanguage language = new FanucLanguage();
            RobotController controller = new RobotController();
            double[] joints = { 0, 0, 0, 0, 0, 0 };
            // Shares the language and the controller across calls but makes new Frame objects each
            // time. Because the second call writes no number line, a change is detected by name
            // and not by object.
            string Translate(string name, string tool, string frame)
            {
                LinearMotionStatement statement = new LinearMotionStatement() { MaxSpeed = 100, Tool = new Frame() { Name = tool }, Base = new Frame() { Name = frame } };
                statement.AddPosition(new PositionFrame(controller, name, new Matrix(0, 0, 0, 0, 0, 0), joints));
                return language.GetTranslation(statement).TranslatedStatement;
            }

            Assert.Equal("    :  UTOOL_NUM[GP1]=12 ;\r\n    :  UFRAME_NUM[GP1]=1 ;\r\n    :L P[1] 100mm/sec FINE    ;\r\n", Translate("P1", "Utool12", "Uframe1"));
            // The tool and frame names are the same as before, so only the move is written.
            Assert.Equal("    :L P[2] 100mm/sec FINE    ;\r\n", Translate("P2", "Utool12", "Uframe1"));
            // Only the frame changes, so only UFRAME_NUM is written: 3, taken from Uframe3.
            Assert.Equal("    :  UFRAME_NUM[GP1]=3 ;\r\n    :L P[3] 100mm/sec FINE    ;\r\n", Translate("P3", "Utool12", "Uframe3"));
            // The tool name changes while its number stays 12, the same as from Utool12. The line
            // is still written, so a new name alone is enough to trigger it.
            Assert.Equal("    :  UTOOL_NUM[GP1]=12 ;\r\n    :L P[4] 100mm/sec FINE    ;\r\n", Translate("P4", "T1a2", "Uframe3"));
        }
    }
}
