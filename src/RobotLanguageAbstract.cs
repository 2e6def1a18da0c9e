/*
 * Base for language classes: it fixes the set of GetTranslation overloads, one per statement
 * interface, and the header, footer, block-closing and newline texts every language must supply.
 * It also gives a default indentation of four spaces and a fallback translation for any other
 * statement. C# picks among these overloads by the static type at the call site, so a caller
 * holding only an IStatement reaches the fallback.
 */
using PostProcessorAddon.Model;
using VisualComponents.Create3D;

namespace PostProcessorAddon.RobotLanguages
{
    public abstract class RobotLanguageAbstract : IRobotLanguage
    {
        /// <summary>
        /// Subclasses may override these; ABBLanguage uses one tab instead.
        /// </summary>
        public virtual int IndentationSpace { get { return 4; } }
        public virtual char IndentationSign { get { return ' '; } }

        /// <summary>
        /// Writes the same Unhandled statement note, with name and API type, into both the body and
        /// the declaration text, so it appears wherever either is output. It ends with a bare \n
        /// rather than GetNewLineSymbol.
        /// </summary>
        public virtual StatementTranslationData GetTranslation(IStatement statement)
        {


            string str = string.Format("Unhandled statement: {0}, {1} \n", statement.Name, statement.ApiType);

            string adds = string.Format("Unhandled statement: {0}, {1} \n", statement.Name, statement.ApiType);
            
            return new StatementTranslationData(statement, str, adds);
        }

        public abstract StatementTranslationData GetTranslation(IBreakStatement statement);
        public abstract StatementTranslationData GetTranslation(ICallStatement statement);
        public abstract StatementTranslationData GetTranslation(ICommentStatement statement);
        public abstract StatementTranslationData GetTranslation(IDelayStatement statement);
        public abstract StatementTranslationData GetTranslation(IHaltStatement statement);
        public abstract StatementTranslationData GetTranslation(IIfStatement statement);
        public abstract StatementTranslationData GetTranslation(IJointMotionStatement statement);
        public abstract StatementTranslationData GetTranslation(ILinearMotionStatement statement);
        public abstract StatementTranslationData GetTranslation(IPathStatement statement);
        public abstract StatementTranslationData GetTranslation(IPrintStatement statement);
        public abstract StatementTranslationData GetTranslation(IReturnStatement statement);
        public abstract StatementTranslationData GetTranslation(ISetBaseStatement statement);
        public abstract StatementTranslationData GetTranslation(ISetDigitalOutputStatement statement);
        public abstract StatementTranslationData GetTranslation(ISetPropertyStatement statement);
        public abstract StatementTranslationData GetTranslation(ISetToolStatement statement);
        public abstract StatementTranslationData GetTranslation(IWaitDigitalInputStatement statement);
        public abstract StatementTranslationData GetTranslation(IWhileStatement statement);
        public abstract string GetProgramHeader(string programName);
        public abstract string GetProgramFooter(string programName);
        public abstract string GetMainRoutineHeader();
        public abstract string GetMainRoutineFooter();
        public abstract string GetRoutineHeader(string routineName);
        public abstract string GetRoutineFooter(string routineName);
        /// <summary>
        /// Closing texts for blocks whose opening lines come from the If and While translations.
        /// </summary>
        public abstract string GetEndWhile();
        public abstract string GetEndIf();
        public abstract string GetElse();
        public abstract string GetNewLineSymbol();        
    }
}
