/*
 * Builds a small robot program with an if that nests a while, an else branch, a statement kind
 * that has no ABB overload and an empty subroutine, then runs the collector with the ABB language.
 * It checks that the collector flattens nested blocks into one list, gives unknown kinds a
 * fallback text, and takes routine headers and footers from the language. It also checks that
 * AddToText rebuilds the nesting as indented ABB text.
 */
using System.Collections.Generic;
using System.Linq;
using PostProcessorAddon.Model;
using PostProcessorAddon.RobotLanguages;
using VisualComponents.Create3D;
using Xunit;

namespace PostProcessorAddon.Tests
{
    public class ModelTests
    {
        /// <summary>
        /// A statement kind that no language has an overload for.
        /// </summary>
        public class UnknownStatement : Statement { }

        [Fact]
        public void CollectorFlattensBlocksAndAddToTextNestsThemWithTheFallbackForUnknownKinds()
        {
            IfStatement ifStatement = new IfStatement() { Condition = "a" };
            WhileStatement whileStatement = new WhileStatement() { Condition = "b" };
            whileStatement.Statements.Add(new CommentStatement() { Comment = "x" });
            ifStatement.ThenStatements.Add(whileStatement);
            ifStatement.ElseStatements.Add(new HaltStatement());
            Routine main = new Routine() { Name = "main", Statements = { ifStatement, new UnknownStatement() { Name = "Odd" }, new CommentStatement() { Comment = "after" } } };
            Routine sub = new Routine() { Name = "sub" };
            Robot robot = new Robot() { Program = new RobotProgram() { MainRoutine = main, SubRoutines = { sub } } };
            ABBLanguage language = new ABBLanguage();

            RobotProgramData data = RobotProgramDataCollector.GetRobotProgramData(language, robot);

            List<StatementTranslationData> statements = data.MainRoutine.Statements;
            // The order is depth first: the if comes first, then its then-branch (the while, then
            // the while's comment), then its else-branch (the halt), and only then the siblings
            // that follow the if.
            Assert.Equal(new[] { "IfStatement", "WhileStatement", "CommentStatement", "HaltStatement", "UnknownStatement", "CommentStatement" }, statements.Select(s => s.OriginalStatement.ApiType));
            // The fallback joins the statement's Name and ApiType and ends in a bare "\n", while
            // ABB's own lines end in "\r\n".
            Assert.Equal("Unhandled statement: Odd, UnknownStatement \n", statements[4].TranslatedStatementDeclaration);
            Assert.Equal(language.GetMainRoutineHeader(), data.MainRoutine.Header);
            // The subroutine's header and footer are compared joined, so a split between them that
            // differs from the language's is not caught.
            Assert.Equal(language.GetRoutineHeader("sub") + language.GetRoutineFooter("sub"), data.Routines.Single().Header + data.Routines.Single().Footer);
            // Starting at level 1 gives top-level statements one tab, and each block adds one
            // more, so the comment inside the while gets three.
            Assert.Equal("\tIF a THEN\r\n\t\tWHILE b DO\r\n\t\t\t!x\r\n\t\tENDWHILE\r\n\tELSE\r\n\t\tStop;\r\n\tENDIF\r\n\tUnhandled statement: Odd, UnknownStatement \n\t!after\r\n",
                RobotProgrammDataHelpers.AddToText(string.Empty, statements, statements, 1, language));
        }
    }
}
