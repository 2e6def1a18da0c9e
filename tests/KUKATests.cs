/*
 * Tests the KUKA output: PROG1.SRC and PROG1.DAT, read from the folder Run returns for "KUKA" and
 * written with \n line ends. The SRC holds main's statements under DEF PROG1 and the subroutine as
 * DEF pick_up in the same file. The DAT declares every point once, as E6POS, in program order.
 */
using System.IO;
using Xunit;

namespace PostProcessorAddon.Tests
{
    public partial class PostProcessorTests
    {
        [Fact]
        public void KukaWritesSrcAndDatWithEveryPointDeclared()
        {
            string folder = Run("KUKA");
            string src = File.ReadAllText(Path.Combine(folder, "PROG1.SRC"));
            string dat = File.ReadAllText(Path.Combine(folder, "PROG1.DAT"));

            Assert.StartsWith("DEF PROG1()\n\n;FOLD INI\n", src);
            // Joint moves become PTP, and linear and path moves become LIN, with no speed on the
            // line. Statements inside IF and WHILE are indented by two spaces, and relative base
            // and tool moves use $BASE=$BASE:{...} and $TOOL=$TOOL:{...}.
            Assert.EndsWith(string.Join("\n", ";ENDFOLD (INI)", "",
                ";pick and place", "PTP P1", "LIN P2", "LIN PathP3", "LIN PathP4", "$OUT[1]=TRUE", "WAIT FOR $IN[2]==TRUE", "WAIT SEC 0.5",
                "IF part == 1 THEN", "  LIN P5", "ELSE", "  $OUT[3]=FALSE", "ENDIF", "WHILE count < 3", "  PTP P6", "  WAIT SEC 1", "ENDWHILE",
                "pick_up()", "END", "", "DEF pick_up()", "$BASE=$BASE:{X 0,Y 0,Z 100,A 0,B 0,C 0}", "$TOOL=$TOOL:{X 0,Y 0,Z 50,A 0,B 0,C 0}",
                "LIN P7", "$OUT[1]=FALSE", "END", ""), src);
            Assert.StartsWith("&ACCESS RVP\n&PARAM EDITMASK = *\nDEFDAT PROG1\n", dat);
            // A, B and C hold the turns about Z, Y and X. P1, built with 180 about X, has C 180;
            // P2, with 90 about Z, has A 90; and P6, with 90 about Y, has B 90.
            Assert.EndsWith(string.Join("\n", ";ENDFOLD (EXTERNAL DECLARATIONS)", "",
                "DECL E6POS P1={X 500,Y 0,Z 600,A 0,B 0,C 180}", "DECL E6POS P2={X 600,Y 100,Z 400,A 90,B 0,C 0}",
                "DECL E6POS PathP3={X 600,Y 200,Z 400,A 90,B 0,C 0}", "DECL E6POS PathP4={X 600,Y 300,Z 400,A 90,B 0,C 0}",
                "DECL E6POS P5={X 650,Y -100,Z 300,A 0,B 0,C 180}", "DECL E6POS P6={X 400,Y 200,Z 700,A 0,B 90,C 0}",
                "DECL E6POS P7={X 500,Y -200,Z 300,A 0,B 0,C 180}", "", "ENDDAT"), dat);
        }
    }
}
