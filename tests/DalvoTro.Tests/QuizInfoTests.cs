using Xunit;

namespace DalvoTro.Tests
{
    // The quiz's config JSON carries the pass flag as a string; a title with a picture becomes markup.
    public class QuizInfoTests
    {
        [Fact]
        public void ConfigAndTitle()
        {
            QuizInfo quiz = new QuizInfo(5000);
            quiz.m_bCanPass = true;
            quiz.m_strQuizTitle = "Q";
            quiz.m_strQuizImage = "a.png";
            quiz.m_idQuizImgDirection = ImageDirection.Bottom;
            Assert.Equal("{\"bypass\":\"true\"}", new QuizInfo(quiz).GetFullConfig());
            Assert.Equal("Q<br /><div><img src='./exam/a.png' /></div>", quiz.GetTitle(true));
        }
    }
}
