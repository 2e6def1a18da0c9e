// Stand-in for the host program's API (VisualComponents.Create3D), which can't be had outside the host: the interfaces
// and members that the add-on reads, nothing more.
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace VisualComponents.Create3D
{
    public interface INamed { string Name { get; } }
    public interface IBase : INamed { }
    public interface ITool : INamed { }

    public interface IRoutine : INamed { List<IStatement> Statements { get; } }
    public interface IRobotProgram { IRoutine MainRoutine { get; } List<IRoutine> SubRoutines { get; } }
    public interface IRobot { IRobotProgram Program { get; } }

    public interface IStatement : INamed { string ApiType { get; } }
    public interface IBreakStatement : IStatement { }
    public interface IHaltStatement : IStatement { }
    public interface IReturnStatement : IStatement { }
    public interface ICallStatement : IStatement { IRoutine CallRoutine { get; } }
    public interface ICommentStatement : IStatement { string Comment { get; } }
    public interface IDelayStatement : IStatement { double Delay { get; } }
    public interface IPrintStatement : IStatement { string Message { get; } }
    public interface IIfStatement : IStatement { string Condition { get; } List<IStatement> ThenStatements { get; } List<IStatement> ElseStatements { get; } }
    public interface IWhileStatement : IStatement { string Condition { get; } List<IStatement> Statements { get; } }
    public interface ISetDigitalOutputStatement : IStatement { int OutputPort { get; } bool OutputValue { get; } }
    public interface IWaitDigitalInputStatement : IStatement { int InputPort { get; } bool InputValue { get; } }
    public interface ISetPropertyStatement : IStatement { string TargetPropertyName { get; } string TargetValueExpression { get; } }
    public interface ISetBaseStatement : IStatement { IBase Base { get; } Matrix Position { get; } bool IsRelative { get; } }
    public interface ISetToolStatement : IStatement { ITool Tool { get; } Matrix Position { get; } bool IsRelative { get; } }

    public interface IPositionStatement : IStatement { List<IPositionFrame> Positions { get; } IBase Base { get; } ITool Tool { get; } }
    public interface IJointMotionStatement : IPositionStatement { double JointSpeed { get; } double AccuracyValue { get; } double[] JointValues { get; } }
    public interface ILinearMotionStatement : IPositionStatement { double MaxSpeed { get; } double AccuracyValue { get; } double[] JointValues { get; } }
    public interface IPathStatement : IPositionStatement { List<IPositionFrame> SchemaPositions { get; } object GetSchemaValue(int row, string name); }

    public interface IVisualObject { Matrix TransformationInReference { get; } }

    public interface IPositionFrame : IVisualObject, INamed
    {
        Matrix Position { get; }
        ReadOnlyCollection<double> InternalJointValues { get; }
        ReadOnlyCollection<double> ExternalJointValues { get; }
        int Configuration { get; }
        RobotController Controller { get; }
        IPositionStatement Statement { get; }
    }

    public interface IMotionTarget
    {
        MotionType MotionType { get; set; }
        double CartesianSpeed { get; set; }
        double JointSpeed { get; set; }
        AccuracyMethod AccuracyMethod { get; set; }
        double AccuracyValue { get; set; }
        Matrix TargetMatrix { get; set; }
        double[] GetAllJointValues();
    }

    /// <summary>
    /// The add-on's languages name the same motion types and accuracy methods differently; both names mean the same.
    /// </summary>
    public enum MotionType { JointMove, LinearMove, JointedMotion = JointMove, LinearMotion = LinearMove }
    public enum AccuracyMethod { Distance, Time, Angle, AbsoluteMillimeters = Distance, RelativeToSpeed = Time, DigitalUnits = Angle }
}
