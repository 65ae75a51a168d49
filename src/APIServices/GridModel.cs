/*
 * Row shape for a per-student results grid: position, name, completion time, points, engagement,
 * chosen emotions, comment texts and chatbot exchanges. Points and EngagementAssessment are
 * nullable, so a row can lack them.
 */
using APIServices.Models;
using System.Collections.Generic;

namespace APIServices
{
    public  class GridModel 
    {
        

        public int Number { get; set; }
        public string StudentName { get; set; }
        public string TimeCompletion { get; set; }

        public int? Points { get; set; }

        public int EngagementPoints { get; set; }
        public string CompletionRate { get; set; }
        public double? EngagementAssessment { get; set; }
        public string ChosenEmotions { get; set; }
        public string[] Comments { get; set; }
        public List<UserChatBotQuestion> ChatBot { get; set; }

    }
}
