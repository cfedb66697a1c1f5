/*
 * Holds a question with its answer, plus a response wrapper that pairs one question with an IsNext
 * flag.
 */
using Newtonsoft.Json;

namespace TechnicalFriend.Models
{
    public class QuestionResponse
    {
        public QuestionModel Question { get; set; }
        public bool IsNext { get; set; }
    }

    public class QuestionModel
    {
        public string Id { get; set; }

        public string Question { get; set; }

        public string Answer { get; set; }
        
    }
}
