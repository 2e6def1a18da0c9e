// Stand-in for the host program's part: it loads the add-on as the host does, builds one small robot program with the
// host stand-in, and post-processes it with the post processor named on the command line.
using System;
using PostProcessorAddon;
using PostProcessorAddon.RobotLanguages;
using VisualComponents.Create3D;
using VisualComponents.UX.Shared;

namespace Example
{
    public static class Program
    {
        public static void Main(string[] args)
        {
            PostProcessorAddonStart start = new PostProcessorAddonStart();
            foreach (IPostProcessor postProcessor in start.PostProcessors)
            {
                Console.WriteLine($"{postProcessor.Name} ({postProcessor.NameExt})");
                foreach (ISetting setting in postProcessor.Settings.Settings)
                    Console.WriteLine($"    {setting.Name}: {setting.Description} ({setting.Type.Name})");
            }

            string name = args.Length > 0 ? args[0] : start.PostProcessors[0].Name;
            try
            {
                bool written = start.ExecuteProcess(name, BuildRobot());
                Console.WriteLine(written ? $"{name}: program written" : $"{name}: nothing written");
            }
            catch (Exception ex)
            {
                VcMessageBox.Show($"{name}: {ex.GetType().Name}: {ex.Message} {ex.InnerException?.Message}", true);
            }
        }

        /// <summary>
        /// A main routine with every common statement kind, motions inside IF and WHILE included, and one subroutine
        /// that moves its base and tool relatively.
        /// </summary>
        public static IRobot BuildRobot()
        {
            RobotController controller = new RobotController();
            Routine pick = new Routine() { Name = "pick up" };
            Routine main = new Routine() { Name = "main" };

            IfStatement ifStatement = new IfStatement() { Condition = "part == 1" };
            ifStatement.ThenStatements.Add(new LinearMotionStatement() { MaxSpeed = 750, AccuracyValue = 12 }
                .AddPosition(new PositionFrame(controller, "P5", new Matrix(650, -100, 300, 180, 0, 0), new double[] { -45, 40, -10, 0, 60, 180 })));
            ifStatement.ElseStatements.Add(new SetDigitalOutputStatement() { OutputPort = 3, OutputValue = false });

            WhileStatement whileStatement = new WhileStatement() { Condition = "count < 3" };
            whileStatement.Statements.Add(new JointMotionStatement() { JointSpeed = 0.5, MaxSpeed = 1000 }
                .AddPosition(new PositionFrame(controller, "P6", new Matrix(400, 200, 700, 0, 90, 0), new double[] { 20, 10, 5, 0, 30, 0 })));
            whileStatement.Statements.Add(new DelayStatement() { Delay = 1 });

            main.Statements.Add(new CommentStatement() { Comment = "pick and place" });
            main.Statements.Add(new JointMotionStatement() { JointSpeed = 0.5, MaxSpeed = 1000 }
                .AddPosition(new PositionFrame(controller, "P1", new Matrix(500, 0, 600, 180, 0, 0), new double[] { 0, 30, -15, 100, 60, -45 }, 250)));
            main.Statements.Add(new LinearMotionStatement() { MaxSpeed = 750, AccuracyValue = 12 }
                .AddPosition(new PositionFrame(controller, "P2", new Matrix(600, 100, 400, 0, 0, 90), new double[] { 10, 35, -20, 0, 55, 90 })));
            main.Statements.Add(new PathStatement() { Name = "Path" }
                .AddPoint(new PositionFrame(controller, "P3", new Matrix(600, 200, 400, 0, 0, 90), new double[] { 15, 35, -20, 0, 55, 90 }), 500, 0)
                .AddPoint(new PositionFrame(controller, "P4", new Matrix(600, 300, 400, 0, 0, 90), new double[] { 25, 35, -20, 0, 55, 90 }), 250, 5));
            main.Statements.Add(new SetDigitalOutputStatement() { OutputPort = 1, OutputValue = true });
            main.Statements.Add(new WaitDigitalInputStatement() { InputPort = 2, InputValue = true });
            main.Statements.Add(new DelayStatement() { Delay = 0.5 });
            main.Statements.Add(ifStatement);
            main.Statements.Add(whileStatement);
            main.Statements.Add(new CallStatement() { CallRoutine = pick });

            pick.Statements.Add(new SetBaseStatement() { Base = new Frame() { Name = "table" }, Position = new Matrix(0, 0, 100, 0, 0, 0), IsRelative = true });
            pick.Statements.Add(new SetToolStatement() { Tool = new Frame() { Name = "gripper" }, Position = new Matrix(0, 0, 50, 0, 0, 0), IsRelative = true });
            pick.Statements.Add(new LinearMotionStatement() { MaxSpeed = 200 }
                .AddPosition(new PositionFrame(controller, "P7", new Matrix(500, -200, 300, 180, 0, 0), new double[] { -20, 45, -10, 0, 50, 160 })));
            pick.Statements.Add(new SetDigitalOutputStatement() { OutputPort = 1, OutputValue = false });

            return new Robot() { Program = new RobotProgram() { MainRoutine = main, SubRoutines = { pick } } };
        }
    }
}
