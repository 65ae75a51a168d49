/*
 * Survey data shapes. A survey holds its questions and the collected answers, and each question
 * holds its options in QuestionOptions. Questions and options both carry an OptionGroupId.
 */
using System.Collections.Generic;
using Marvin.Models.InputModels;


namespace APIServices.Models
{
    public  class SurveyModel
    {
        public int SurveyId { get; set; }

        public string Name { get; set; }

        public int CourseId { get; set; }
        /// <summary>
        /// Survey type kept as a plain int.
        /// </summary>
        public int SurveyType { get; set; }
        public List<SurveyQuestionModel> SurveyQuestions { get; set; }
        public List<SurveyAnswerInputModel> SurveyAnswers { get; set; }

    }
    public class SurveyOptionModel
    {
        public int SurveyOptionId { get; set; }
        public int OptionGroupId { get; set; }
        /// <summary>
        /// Sort key for an option's position.
        /// </summary>
        public int OptionSort { get; set; }
        public string OptionText { get; set; }
        /// <summary>
        /// Integer value carried by the option, stored beside its display text.
        /// </summary>
        public int OptionData { get; set; }

        public bool OptionExplain { get; set; }

    }
    public class SurveyQuestionModel
    {
        public int SurveyId { get; set; }
        public int QuestionId { get; set; }
        /// <summary>
        /// Sort key for the question's position within the survey.
        /// </summary>
        public int QuestionSort { get; set; }
        public string QuestionText { get; set; }
        /// <summary>
        /// Question type and answer data type are free strings, not enums.
        /// </summary>
        public string QuestionType { get; set; }
        public string AnswerDataType { get; set; }
        public int OptionGroupId { get; set; }
        public int QuestionWeight { get; set; }
        public List<SurveyOptionModel> QuestionOptions { get; set; }

    }
}
