/*
 * Checks the UR output of the example robot against an exact UR.script text joined with "\n". It
 * uses Run from the other half of PostProcessorTests, so it runs in the same comma-decimal
 * culture.
 */
using System.IO;
using Xunit;

namespace PostProcessorAddon.Tests
{
    public partial class PostProcessorTests
    {
        [Fact]
        public void UrWritesEachRoutineAsDefWithPosesFromTheFramesAndCallsMain()
        {
            // Compared with the Kawasaki text, joints are in radians (30 becomes 0.5236) and frame
            // offsets are in metres (100 becomes 0.1). Linear speeds are divided by 1000 (750
            // MM/MIN becomes v=0.75), and the joint speed 50 becomes v=0.5. The input wait becomes
            // an unindented while loop around sync(), and each def is followed by two blank lines.
            // The script ends by calling main().
            string text = File.ReadAllText(Path.Combine(Run("UR"), "UR.script"));

            Assert.Equal(string.Join("\n", "def main():", "    # pick and place",
                "    movej([0, 0.5236, -0.2618, 1.74533, 1.0472, -0.7854], v=0.5)", "    movel(p[0.6, 0.1, 0.4, 0, 0, 1.5708], v=0.75)",
                "    movel(p[0.6, 0.2, 0.4, 0, 0, 1.5708], v=0.5)", "movel(p[0.6, 0.3, 0.4, 0, 0, 1.5708], v=0.25)",
                "    set_digital_out(1, True)", "    while get_digital_in(2) != True:", "sync()", "end", "    sleep(0.5)",
                "    if part == 1:", "        movel(p[0.65, -0.1, 0.3, 3.14159, 0, 0], v=0.75)", "    else:", "        set_digital_out(3, False)", "    end",
                "    while count < 3:", "        movej([0.34907, 0.17453, 0.08727, 0, 0.5236, 0], v=0.5)", "        sleep(1)", "    end",
                "    pick_up()", "end #main", "", "",
                "def pick_up():", "    table = pose_trans(table, p[0, 0, 0.1, 0, 0, 0])",
                "    set_tcp(pose_trans(get_tcp_offset(), p[0, 0, 0.05, 0, 0, 0]))", "    movel(p[0.5, -0.2, 0.3, 3.14159, 0, 0], v=0.2)", "    set_digital_out(1, False)", "end #pick_up", "", "",
                "main()", ""), text);
        }
    }
}
