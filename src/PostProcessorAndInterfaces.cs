/*
 * Declares the contracts a post processor is built from. A robot language supplies the line
 * ending, indentation, wrapper text for programs, the main routine and other routines, and
 * translation data for each statement type. Settings are exposed as named, described and typed
 * entries. A post processor carries name, module and tag strings, exposes its settings and runs
 * its process against a robot. GetTranslation is overloaded per statement interface, so the
 * overload that runs is chosen by the compile-time type of the argument.
 */
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using VisualComponents.Create3D;
using PostProcessorAddon.Model;

namespace PostProcessorAddon.RobotLanguages
{
    #region IRobotLanguage
    public interface IRobotLanguage
    {
        string GetNewLineSymbol();
        int IndentationSpace { get; }
        char IndentationSign { get; }

        //program wrapper strings
        string GetProgramHeader(string programName);
        string GetProgramFooter(string programName);

        //main routine wrapper strings
        string GetMainRoutineHeader();
        string GetMainRoutineFooter();

        //normal routine wrapper strings
        string GetRoutineHeader(string routineName);
        string GetRoutineFooter(string routineName);

        //Get statement translations
        StatementTranslationData GetTranslation(IStatement statement);
        StatementTranslationData GetTranslation(IBreakStatement statement);
        StatementTranslationData GetTranslation(ICallStatement statement);
        StatementTranslationData GetTranslation(ICommentStatement statement);
        StatementTranslationData GetTranslation(IDelayStatement statement);
        StatementTranslationData GetTranslation(IHaltStatement statement);
        StatementTranslationData GetTranslation(IIfStatement statement);
        StatementTranslationData GetTranslation(IJointMotionStatement statement);
        StatementTranslationData GetTranslation(ILinearMotionStatement statement);
        StatementTranslationData GetTranslation(IPathStatement statement);
        StatementTranslationData GetTranslation(IPrintStatement statement);
        StatementTranslationData GetTranslation(IReturnStatement statement);
        StatementTranslationData GetTranslation(ISetBaseStatement statement);
        StatementTranslationData GetTranslation(ISetDigitalOutputStatement statement);
        StatementTranslationData GetTranslation(ISetPropertyStatement statement);
        StatementTranslationData GetTranslation(ISetToolStatement statement);
        StatementTranslationData GetTranslation(IWaitDigitalInputStatement statement);
        StatementTranslationData GetTranslation(IWhileStatement statement);

        //statement closing strings
        string GetEndWhile();
        string GetEndIf();
        string GetElse();
    }

    #endregion IRobotLanguage

    #region Settings
    public interface IRobotLanguageSettings
    {
        List<ISetting> Settings { get; }
    }

    public interface ISetting
    {
        string Name { get; set; }
        string Description { get; set; }
        /// <summary>
        /// Held as a System.Type, so each setting records the type its value must have rather than
        /// a value.
        /// </summary>
        Type Type { get; set; }
    }
    #endregion Settings

    #region IPostProcessor
    public interface IPostProcessor
    {
        string Name { get; set; }
        string NameExt { get; set; }
        string ModulID { get; set; }
        string Tag { get; set; } 
        /// <summary>
        /// Takes the robot to process and reports the outcome as a bool.
        /// </summary>
        bool ExecuteProcess(IRobot robot);
        IRobotLanguageSettings Settings { get; }
    }
    #endregion IPostProcessor
}
