/*
 * Tests the Word-based grammar checker's manager, checkers and wrapper against the Word stub. They
 * cover errors with their offsets and descriptions, fixing an error, clean sentences, supported
 * languages, keeping the user's grammar option, and recovering after Word quits. Two tests reach
 * the wrapper's Word object by reflection.
 */
using System.Reflection;
using EvnoRo.GrammarChecking.MSWord;
using Xunit;

namespace Tests
{
    public class MSWordGrammarCheckerTests
    {
        private static readonly GrammarCheckerManager Manager = new GrammarCheckerManager();

        [Fact]
        public void CheckSentenceGivesEachErrorWithItsDescriptions()
        {
            var checker = Manager.GetChecker("en-US");
            var errors = checker.CheckSentence("He saw the the cat.");
            Assert.Single(errors);
            // This is the stub's repeated-word match: "He saw " is 7 characters, and "the the"
            // ends at 14.
            Assert.Equal(7, errors[0].Location.Start);
            Assert.Equal(14, errors[0].Location.End);
            // First comes the rule's description, which has no fix; then its suggestion, the only
            // entry that the stub's Grammar menu can apply.
            Assert.Equal(new[] { "Repeated Word", "Delete Repeated Word" }, errors[0].Description.ConvertAll(d => d.Description));
            Assert.Equal(new[] { false, true }, errors[0].Description.ConvertAll(d => d.AbilityApplyfix));
            Assert.True(errors[0].AbilityAboutErr);

            errors = checker.CheckSentence("He ate a apple and the the pear.");
            // "a apple" starts at 7 and "the the" at 19, after "He ate a apple and "; errors come
            // in order of their start.
            Assert.Equal(new[] { 7, 19 }, errors.ConvertAll(e => e.Location.Start));
            Assert.Equal(new[] { 14, 26 }, errors.ConvertAll(e => e.Location.End));

            // A clean sentence gives null, not an empty list.
            Assert.Null(checker.CheckSentence("He saw the cat."));
        }

        [Fact]
        public void FixErrorAppliesOnlyAnApplicableDescription()
        {
            var checker = Manager.GetChecker("en-US");
            var error = checker.CheckSentence("He saw the the cat.")[0];
            Assert.Equal("He saw the cat.", checker.FixError("He saw the the cat.", error, error.Description[1]));
            // Applying the description that has no fix gives null.
            Assert.Null(checker.FixError("He saw the the cat.", error, error.Description[0]));
        }

        [Fact]
        public void IsValidSentenceTellsWhetherTheSentenceIsFree()
        {
            var checker = Manager.GetChecker("en-US");
            Assert.False(checker.IsValidSentence("He saw the the cat."));
            Assert.True(checker.IsValidSentence("He saw the cat."));
        }

        [Fact]
        public void OnlyLanguagesWithAGrammarAreSupported()
        {
            var wrapper = new MSWordGrammarCheckerWrapper();
            Assert.Contains("en-US", wrapper.SupportedISOCodes);
            Assert.DoesNotContain("ru-RU", wrapper.SupportedISOCodes);
            Assert.Null(Manager.GetChecker("ru-RU"));
            Assert.Null(Manager.GetChecker("xx-XX"));
            // Neither code gives a checker, and checking in an unsupported language throws.
            Assert.Throws<EvnoRo.GrammarChecking.Api.SpellCheckerException>(() => wrapper.CheckSentence("He saw the the cat.", "ru-RU"));
        }

        private static MSApplicationWrapper GetApplication(MSWordGrammarCheckerWrapper wrapper)
        {
            // Reads the private m_Application field by name; renaming that field breaks the tests
            // that use this.
            return (MSApplicationWrapper)typeof(MSWordGrammarCheckerWrapper).GetField("m_Application", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(wrapper);
        }

        [Fact]
        public void TheUsersGrammarOptionIsKeptAroundACheck()
        {
            var wrapper = new MSWordGrammarCheckerWrapper();
            var options = GetApplication(wrapper).OLEObject.GetOleProperty("Options");
            // The stub finds nothing while this option is off, so one error shows that the check
            // turns it on, and the last line shows that it is set back afterwards.
            options.SetProperty("CheckGrammarAsYouType", false);
            Assert.Single(wrapper.CheckSentence("He saw the the cat.", "en-US"));
            Assert.False(wrapper.IsValidSentence("He saw the the cat.", "en-US"));
            Assert.False(options.GetProperty<bool>("CheckGrammarAsYouType"));
        }

        [Fact]
        public void WordIsRecoveredWhenItIsLost()
        {
            var wrapper = new MSWordGrammarCheckerWrapper();
            Assert.NotNull(wrapper.CheckSentence("He saw the the cat.", "en-US"));
            // After Quit, the stub throws COMException on Documents and Range calls, so finding
            // the error needs a new Word.
            GetApplication(wrapper).OLEObject.Call("Quit", false);

            Assert.Single(wrapper.CheckSentence("He saw the the cat.", "en-US"));
        }
    }
}
