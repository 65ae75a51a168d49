/*
 * Per-user row for a quiz engagement table: order number, display name and quiz/engagement blocks.
 */
using Microsoft.EntityFrameworkCore;
using System.Collections.Generic;

namespace APIServices
{
    public  class UserQuizEngagementResult
    {
        public int OrderNumber { get; set; }
        public string DisplayName { get; set; }
        public List<QuizEnagementBlock> QuizEnagementBlocks { get; set; }
    }

   
}
