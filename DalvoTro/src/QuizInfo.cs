/*
 * Holds one quiz item's type, time limit, pass flag, title, comment, images and answers, and turns
 * them into HTML fragments and a small JSON config. GetTitle and GetComment both go through
 * GetCombineString. That method turns newlines into <br /> tags and places an optional image
 * above, below, left or right of the text, under an exam folder path. GetAnswerString lists the
 * stored answer indices as one-based numbers. The copy constructor builds new answer lists, so a
 * copy and its source can be edited apart.
 */
using System;
using System.Collections.Generic;
using System.Text;
using Newtonsoft.Json;
using System.IO;

namespace DalvoTro
{
    public class QuizInfo
    {
        public QuizType m_qtQuizType;
        public int m_nQuizTime;
        public bool m_bCanPass;
        public bool m_bMultiLine = true;

        public string m_strQuizTitle = "";
        public string m_strQuizImage = "";
        public ImageDirection m_idQuizImgDirection;
        public string m_strQuizComment = "";
        public string m_strCommentImage = "";
        public ImageDirection m_idCommentImgDirection;

        public List<string> m_listStrAnswer = new List<string>();
        /// <summary>
        /// Answer positions are stored zero-based; GetAnswerString adds one when it displays them.
        /// </summary>
        public List<int> m_listAnswer = new List<int>();

        /// <summary>
        /// Only the time is set here. The string fields start empty, m_bMultiLine starts true, and
        /// the other fields keep their language defaults.
        /// </summary>
        public QuizInfo(int nQuizTime)
        {
            this.m_nQuizTime = nQuizTime;
        }

        public QuizInfo(QuizInfo quizInfo)
        {
            m_qtQuizType = quizInfo.m_qtQuizType;
            m_nQuizTime = quizInfo.m_nQuizTime;
            m_bMultiLine = quizInfo.m_bMultiLine;
            m_bCanPass = quizInfo.m_bCanPass;

            m_strQuizTitle = quizInfo.m_strQuizTitle;
            m_strQuizImage = quizInfo.m_strQuizImage;
            m_idQuizImgDirection = quizInfo.m_idQuizImgDirection;
            m_strQuizComment = quizInfo.m_strQuizComment;
            m_strCommentImage = quizInfo.m_strCommentImage;
            m_idCommentImgDirection = quizInfo.m_idCommentImgDirection;

            // The lists are filled element by element instead of sharing the source's list
            // objects, so adding or removing answers on one object does not affect the other.
            foreach (string ans in quizInfo.m_listStrAnswer)
            {
                m_listStrAnswer.Add(ans);
            }
            foreach (int nAnswer in quizInfo.m_listAnswer)
            {
                m_listAnswer.Add(nAnswer);
            }
        }

        /// <summary>
        /// For example, a list holding 0 and 2 gives "1,3", and an empty list gives "".
        /// </summary>
        public string GetAnswerString()
        {
            string strAnswer = "";
            foreach (int nAnswer in m_listAnswer)
            {
                if (strAnswer != "")
                {
                    strAnswer += ",";
                }
                strAnswer += (nAnswer + 1).ToString();
            }
            return strAnswer;
        }

        private string GetCombineString(string strText, string strImagePath, ImageDirection imgDirection, bool bAddDot)
        {
            // Newlines are converted before the image check, so text with no image still gets <br
            // /> tags.
            strText = strText.Replace(Environment.NewLine, "<br />");

            // With no image path, the text is returned alone and the direction is ignored.
            if (strImagePath == "")
            {
                return strText;
            }

            // If the direction matches none of the four cases, the format stays empty and the
            // method returns an empty string, dropping the text as well.
            string strFormat = "";
            switch (imgDirection)
            {
                case ImageDirection.Top:
                    strFormat = "<div><img src='[2]' /></div><br />[1]";
                    break;
                case ImageDirection.Bottom:
                    strFormat = "[1]<br /><div><img src='[2]' /></div>";
                    break;
                case ImageDirection.Left:
                    strFormat = "<img src='[2]' style='float:left' />[1]";
                    break;
                case ImageDirection.Right:
                    strFormat = "<img src='[2]' style='float:right' />[1]";
                    break;
            }

            // The text is substituted before the image path, so a literal "[2]" inside the text is
            // also replaced by the path.
            strFormat = strFormat.Replace("[1]", strText);
            // The flag selects a relative path such as "./exam/a.png" or a root path such as
            // "/exam/a.png".
            if (bAddDot)
            {
                strFormat = strFormat.Replace("[2]", "./exam/" + strImagePath);
            }
            else
            {
                strFormat = strFormat.Replace("[2]", "/exam/" + strImagePath);
            }
            return strFormat;
        }

        public string GetTitle(bool bPathAddDot=false)
        {
            return GetCombineString(this.m_strQuizTitle, this.m_strQuizImage, this.m_idQuizImgDirection, bPathAddDot);
        }

        public string GetComment(bool bPathAddDot = false)
        {
            return GetCombineString(this.m_strQuizComment, this.m_strCommentImage, this.m_idCommentImgDirection, bPathAddDot);
        }

        public string GetFullConfig()
        {
            StringBuilder sb = new StringBuilder();
            StringWriter sw = new StringWriter(sb);
            JsonWriter jsonWriter = new JsonTextWriter(sw);
            jsonWriter.Formatting = Formatting.None;

            jsonWriter.WriteStartObject();

            jsonWriter.WritePropertyName("bypass");
            // The flag is written as the string "true" or "false", not a JSON boolean, so the
            // output looks like {"bypass":"true"}.
            jsonWriter.WriteValue(m_bCanPass ? "true" : "false");

            jsonWriter.WriteEndObject();

            return sb.ToString();
        }
    };
}
