using VisualComponents.Create3D;

namespace PostProcessorAddon.Model
{
    /// <summary>
    /// One statement with the program text and the declaration text that a language made of it.
    /// </summary>
    public class StatementTranslationData
    {
        public StatementTranslationData(IStatement originalStatement, string translatedStatement, string translatedStatementDeclaration)
        {
            OriginalStatement = originalStatement;
            TranslatedStatement = translatedStatement;
            TranslatedStatementDeclaration = translatedStatementDeclaration;
        }

        public IStatement OriginalStatement { get; }

        public string TranslatedStatement { get; }

        public string TranslatedStatementDeclaration { get; }

        public bool IsMotionStatement { get { return RobotProgrammDataHelpers.IsMotionStatement(OriginalStatement); } }
    }
}
