// Stand-in for the host program (VisualComponents.Create3D): plain classes that hold a robot program the way the
// host's model does, so that the example and the tests can build one and the add-on can run outside the host.
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;

namespace VisualComponents.Create3D
{
    public class Robot : IRobot { public IRobotProgram Program { get; set; } }

    public class RobotProgram : IRobotProgram
    {
        public IRoutine MainRoutine { get; set; }
        public List<IRoutine> SubRoutines { get; } = new List<IRoutine>();
    }

    public class Routine : IRoutine
    {
        public string Name { get; set; }
        public List<IStatement> Statements { get; } = new List<IStatement>();
        public override string ToString() { return Name; }
    }

    /// <summary>
    /// A named base or tool frame.
    /// </summary>
    public class Frame : IBase, ITool { public string Name { get; set; } }

    public abstract class Statement : IStatement
    {
        public string Name { get; set; }
        public string ApiType { get { return GetType().Name; } }
    }

    public class BreakStatement : Statement, IBreakStatement { }
    public class HaltStatement : Statement, IHaltStatement { }
    public class ReturnStatement : Statement, IReturnStatement { }
    public class CallStatement : Statement, ICallStatement { public IRoutine CallRoutine { get; set; } }
    public class CommentStatement : Statement, ICommentStatement { public string Comment { get; set; } }
    public class DelayStatement : Statement, IDelayStatement { public double Delay { get; set; } }
    public class PrintStatement : Statement, IPrintStatement { public string Message { get; set; } }

    public class IfStatement : Statement, IIfStatement
    {
        public string Condition { get; set; }
        public List<IStatement> ThenStatements { get; } = new List<IStatement>();
        public List<IStatement> ElseStatements { get; } = new List<IStatement>();
    }

    public class WhileStatement : Statement, IWhileStatement
    {
        public string Condition { get; set; }
        public List<IStatement> Statements { get; } = new List<IStatement>();
    }

    public class SetDigitalOutputStatement : Statement, ISetDigitalOutputStatement
    {
        public int OutputPort { get; set; }
        public bool OutputValue { get; set; }
    }

    public class WaitDigitalInputStatement : Statement, IWaitDigitalInputStatement
    {
        public int InputPort { get; set; }
        public bool InputValue { get; set; }
    }

    public class SetPropertyStatement : Statement, ISetPropertyStatement
    {
        public string TargetPropertyName { get; set; }
        public string TargetValueExpression { get; set; }
    }

    public class SetBaseStatement : Statement, ISetBaseStatement
    {
        public IBase Base { get; set; }
        public Matrix Position { get; set; }
        public bool IsRelative { get; set; }
    }

    public class SetToolStatement : Statement, ISetToolStatement
    {
        public ITool Tool { get; set; }
        public Matrix Position { get; set; }
        public bool IsRelative { get; set; }
    }

    /// <summary>
    /// The motion values of joint, linear and path statements. JointSpeed is a fraction of the robot's joint speed,
    /// MaxSpeed the Cartesian speed in mm/s; the joint values are those of the first position.
    /// </summary>
    public abstract class PositionStatement : Statement, IPositionStatement
    {
        public List<IPositionFrame> Positions { get; } = new List<IPositionFrame>();
        public IBase Base { get; set; }
        public ITool Tool { get; set; }
        public double JointSpeed { get; set; }
        public double MaxSpeed { get; set; }
        public AccuracyMethod AccuracyMethod { get; set; }
        public double AccuracyValue { get; set; }
        public double[] JointValues { get { return Positions[0].InternalJointValues.ToArray(); } }

        public PositionStatement AddPosition(PositionFrame frame)
        {
            frame.Statement = this;
            Positions.Add(frame);
            return this;
        }
    }

    public class JointMotionStatement : PositionStatement, IJointMotionStatement { }
    public class LinearMotionStatement : PositionStatement, ILinearMotionStatement { }

    /// <summary>
    /// Each schema row holds a point's Position, MaxSpeed and AccuracyValue.
    /// </summary>
    public class PathStatement : PositionStatement, IPathStatement
    {
        private readonly List<Dictionary<string, object>> schema = new List<Dictionary<string, object>>();

        public List<IPositionFrame> SchemaPositions { get { return Positions; } }

        public PathStatement AddPoint(PositionFrame frame, double maxSpeed, double accuracyValue)
        {
            AddPosition(frame);
            schema.Add(new Dictionary<string, object>() { { "Position", frame }, { "MaxSpeed", maxSpeed }, { "AccuracyValue", accuracyValue } });
            return this;
        }

        public object GetSchemaValue(int row, string name) { return schema[row][name]; }
    }

    public class PositionFrame : IPositionFrame
    {
        public PositionFrame(RobotController controller, string name, Matrix position, double[] internalJointValues, params double[] externalJointValues)
        {
            Controller = controller;
            Name = name;
            Position = position;
            InternalJointValues = new ReadOnlyCollection<double>(internalJointValues);
            ExternalJointValues = new ReadOnlyCollection<double>(externalJointValues);
            controller.Frames.Add(this);
        }

        public string Name { get; }
        public Matrix Position { get; }
        public Matrix TransformationInReference { get { return Position; } }
        public ReadOnlyCollection<double> InternalJointValues { get; }
        public ReadOnlyCollection<double> ExternalJointValues { get; }
        public int Configuration { get; set; }
        public RobotController Controller { get; }
        public IPositionStatement Statement { get; set; }
    }

    /// <summary>
    /// Stands in for the host's controller and its kinematics: a target set to a taught frame's matrix gives that
    /// frame's joint values, internal then external.
    /// </summary>
    public class RobotController
    {
        internal List<PositionFrame> Frames { get; } = new List<PositionFrame>();

        public IMotionTarget CreateTarget() { return new MotionTarget(this); }

        private class MotionTarget : IMotionTarget
        {
            private readonly RobotController controller;

            public MotionTarget(RobotController controller) { this.controller = controller; }

            public MotionType MotionType { get; set; }
            public double CartesianSpeed { get; set; }
            public double JointSpeed { get; set; }
            public AccuracyMethod AccuracyMethod { get; set; }
            public double AccuracyValue { get; set; }
            public Matrix TargetMatrix { get; set; }

            public double[] GetAllJointValues()
            {
                PositionFrame frame = controller.Frames.Find(f => f.Position == TargetMatrix);
                return frame.InternalJointValues.Concat(frame.ExternalJointValues).ToArray();
            }
        }
    }

    public static class PositionFrameHelper
    {
        /// <summary>
        /// Fills the target from the statement, and for a path from the frame's schema row. The target holds the
        /// joint speed in percent.
        /// </summary>
        public static void FillTargetFromPosition(IMotionTarget target, IPositionStatement statement, IPositionFrame frame)
        {
            PositionStatement motion = (PositionStatement)statement;
            target.MotionType = statement is IJointMotionStatement ? MotionType.JointMove : MotionType.LinearMove;
            target.JointSpeed = motion.JointSpeed * 100;
            target.CartesianSpeed = motion.MaxSpeed;
            target.AccuracyMethod = motion.AccuracyMethod;
            target.AccuracyValue = motion.AccuracyValue;
            if (statement is IPathStatement path)
            {
                int row = path.SchemaPositions.IndexOf(frame);
                target.CartesianSpeed = (double)path.GetSchemaValue(row, "MaxSpeed");
                target.AccuracyValue = (double)path.GetSchemaValue(row, "AccuracyValue");
            }
            target.TargetMatrix = frame.TransformationInReference;
        }
    }
}
