/*
 * Tests the ABB output in two ways. The first test reads main.mod from the folder Run returns for
 * "ABB" and checks three things: the module header, the order of the robtarget declarations and
 * the exact end of the module. Its expected values match the points that BuildRobot in the example
 * builds. The second test translates single linear moves through TranslateAbbLinearMove, so that
 * each rule for speed, zone, rotation, configuration and external axes is pinned by one small
 * case.
 */
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using PostProcessorAddon.Model;
using PostProcessorAddon.RobotLanguages;
using VisualComponents.Create3D;
using Xunit;

namespace PostProcessorAddon.Tests
{
    public partial class PostProcessorTests
    {
        [Fact]
        public void AbbWritesOneModuleWithDeclarationsMovesAndBlocks()
        {
            string text = File.ReadAllText(Path.Combine(Run("ABB"), "main.mod"));

            // P1 is declared first, with its position written as given (500, 0, 600); the rotation
            // that follows is left out of this check.
            Assert.StartsWith("%%%\r\n   VERSION: 1\r\n   LANGUAGE: ENGLISH\r\n%%%\r\n\r\nMODULE main\r\nPERS robtarget P1:=[[500,0,600],[", text);
            // P1's joints 0, 30, -15, 100, 60, -45 are expected as configuration [0,1,-1,0]. Its
            // one external value, 250, fills the first external slot and the other five stay 9E9.
            Assert.Contains("],[0,1,-1,0],[250,9E9,9E9,9E9,9E9,9E9]];\r\n", text);
            // Each point is declared once and in program order, including the points inside IF,
            // WHILE and the subroutine. The two points of the statement named Path take that name
            // as a prefix.
            Assert.Equal(new[] { "P1", "P2", "PathP3", "PathP4", "P5", "P6", "P7" }, Regex.Matches(text, @"PERS robtarget (\w+):=").Cast<Match>().Select(m => m.Groups[1].Value));
            // MaxSpeed 1000 gives v1000, 750 gives v600, accuracy 12 gives z10 and accuracy 0
            // gives fine. The routine name "pick up" becomes pick_up. Relative base and tool moves
            // become PoseMult with the offset and the unit quaternion.
            Assert.EndsWith(string.Join("\r\n",
                "PROC main()", "\t!pick and place",
                "\tMoveJ P1,v1000,fine,tool0\\WObj:=wobj0;", "\tMoveL P2,v600,z10,tool0\\WObj:=wobj0;",
                "\tMoveL PathP3,v500,fine,tool0\\WObj:=wobj0;", "MoveL PathP4,v200,z5,tool0\\WObj:=wobj0;",
                "\tSetDO do1,1;", "\tWaitDI di2,1;", "\tWaitTime 0.5;",
                "\tIF part == 1 THEN", "\t\tMoveL P5,v600,z10,tool0\\WObj:=wobj0;", "\tELSE", "\t\tSetDO do3,0;", "\tENDIF",
                "\tWHILE count < 3 DO", "\t\tMoveJ P6,v1000,fine,tool0\\WObj:=wobj0;", "\t\tWaitTime 1;", "\tENDWHILE",
                "\tpick_up;", "ENDPROC", "PROC pick_up()", "\ttable.uframe:=PoseMult(table.uframe,[[0,0,100],[1,0,0,0]]);",
                "\tgripper.tframe:=PoseMult(gripper.tframe,[[0,0,50],[1,0,0,0]]);", "\tMoveL P7,v200,fine,tool0\\WObj:=wobj0;", "\tSetDO do1,0;", "ENDPROC", "ENDMODULE", "", ""), text);
        }

        /// <summary>
        /// Puts one point at the origin with no rotation, on a fresh controller. It joins the move
        /// line with its declaration so that one string carries both.
        /// </summary>
        private static string TranslateAbbLinearMove(double maxSpeed, AccuracyMethod accuracyMethod, double accuracyValue, double[] jointValues, params double[] externalJointValues)
        {
            LinearMotionStatement statement = new LinearMotionStatement() { MaxSpeed = maxSpeed, AccuracyMethod = accuracyMethod, AccuracyValue = accuracyValue };
            statement.AddPosition(new PositionFrame(new RobotController(), "P1", new Matrix(0, 0, 0, 0, 0, 0), jointValues, externalJointValues));
            StatementTranslationData translation = new ABBLanguage().GetTranslation(statement);
            return translation.TranslatedStatement + translation.TranslatedStatementDeclaration;
        }

        [Fact]
        public void AbbSpeedZoneConfigurationAndExternalAxisRules()
        {
            double[] joints = { 0, 0, 0, 0, 0, 0 };
            // 750 mm/s at distance 12 gives v600,z10; 5999 at 0.9 gives vmax,fine; 7000 with a
            // Time accuracy of 0.0075 gives z50; 9.9 with an Angle accuracy of 200 gives v5,z200.
            Assert.StartsWith("MoveL P1,v600,z10,", TranslateAbbLinearMove(750, AccuracyMethod.Distance, 12, joints));
            Assert.StartsWith("MoveL P1,vmax,fine,", TranslateAbbLinearMove(5999, AccuracyMethod.Distance, 0.9, joints));
            Assert.StartsWith("MoveL P1,v7000,z50,", TranslateAbbLinearMove(7000, AccuracyMethod.Time, 0.0075, joints));
            Assert.StartsWith("MoveL P1,v5,z200,", TranslateAbbLinearMove(9.9, AccuracyMethod.Angle, 200, joints));
            // A matrix with no rotation has trace 3, so Matrix.GetQuaternion takes s = 4 and gives
            // 1, 0, 0, 0, the quaternion expected here.
            Assert.Contains("PERS robtarget P1:=[[0,0,0],[1,0,0,0],[", TranslateAbbLinearMove(100, AccuracyMethod.Distance, 0, joints));

            // Axes 1, 4 and 6 at 135, -45 and -90 degrees are expected as 1, -1 and -1 in the
            // configuration, with 0 in the last place.
            Assert.Contains("],[1,-1,-1,0],", TranslateAbbLinearMove(100, AccuracyMethod.Distance, 0, new double[] { 135, 0, 0, -45, 0, -90 }));
            // Two external values fill the first two slots and the other four stay 9E9.
            Assert.Contains("],[10,20,9E9,9E9,9E9,9E9]];", TranslateAbbLinearMove(100, AccuracyMethod.Distance, 0, joints, 10, 20));
            // Of seven external values, only the first six are written.
            Assert.Contains("],[1,2,3,4,5,6]];", TranslateAbbLinearMove(100, AccuracyMethod.Distance, 0, joints, 1, 2, 3, 4, 5, 6, 7));
        }
    }
}
