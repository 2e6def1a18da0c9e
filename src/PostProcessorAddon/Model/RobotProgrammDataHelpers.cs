using System.Collections.Generic;
using System.Linq;
using PostProcessorAddon.RobotLanguages;
using VisualComponents.Create3D;

namespace PostProcessorAddon.Model
{
    public static class RobotProgrammDataHelpers
    {
        public static bool IsMotionStatement(IStatement statement)
        {
            return statement is IJointMotionStatement || statement is ILinearMotionStatement || statement is IPathStatement;
        }

        /// <summary>
        /// The statements inside an IF (THEN, then ELSE) or a WHILE; none for any other statement.
        /// </summary>
        public static List<IStatement> GetBlockStatements(IStatement statement)
        {
            if (statement is IIfStatement ifStatement)
                return ifStatement.ThenStatements.Concat(ifStatement.ElseStatements).ToList();
            if (statement is IWhileStatement whileStatement)
                return whileStatement.Statements;
            return new List<IStatement>();
        }

        /// <summary>
        /// Appends the program text of the statements, each prefixed once by its indentation. A statement inside a
        /// block of another one in the list is written only inside that block, one level deeper, and the block is
        /// closed at its own level. allStatements holds the translations of the nested statements.
        /// </summary>
        public static string AddToText(string text, List<StatementTranslationData> statements, List<StatementTranslationData> allStatements, int indentation, IRobotLanguage robotLanguage)
        {
            HashSet<IStatement> nestedStatements = new HashSet<IStatement>(statements.SelectMany(s => GetBlockStatements(s.OriginalStatement)));
            string prefix = new string(robotLanguage.IndentationSign, indentation * robotLanguage.IndentationSpace);

            foreach (StatementTranslationData statementData in statements)
            {
                if (nestedStatements.Contains(statementData.OriginalStatement))
                    continue;

                if (statementData.TranslatedStatement != string.Empty)
                    text += prefix + statementData.TranslatedStatement;

                if (statementData.OriginalStatement is IIfStatement ifStatement)
                {
                    text = AddToText(text, Find(ifStatement.ThenStatements, allStatements), allStatements, indentation + 1, robotLanguage);
                    text += prefix + robotLanguage.GetElse();
                    text = AddToText(text, Find(ifStatement.ElseStatements, allStatements), allStatements, indentation + 1, robotLanguage);
                    text += prefix + robotLanguage.GetEndIf();
                }
                else if (statementData.OriginalStatement is IWhileStatement whileStatement)
                {
                    text = AddToText(text, Find(whileStatement.Statements, allStatements), allStatements, indentation + 1, robotLanguage);
                    text += prefix + robotLanguage.GetEndWhile();
                }
            }
            return text;
        }

        private static List<StatementTranslationData> Find(List<IStatement> statements, List<StatementTranslationData> allStatements)
        {
            return statements.Select(statement => allStatements.First(s => s.OriginalStatement == statement)).ToList();
        }
    }
}
