/*
 * Sends a base64 string to the machine-learning endpoint and returns the integer array it answers
 * with. Also declares data shapes for a learner state model. The input gathers the user, module
 * position, tracking flags, emotion valuations, the previous learning vector and on-demand
 * requests. The output carries the next learning vector with a trust level and an emoji. The
 * payload wrapper sits in the global namespace and the state types in APIServices.Interfaces,
 * although they share this file.
 */
using Serilog;
using System.Net.Http.Json;

/// <summary>
/// Wraps the string so it is posted as a JSON object. PostAsJsonAsync uses web serializer defaults,
/// so the property is sent as "payload".
/// </summary>
public class CognitiveStatePayload
{
    public string Payload { get; set; }
}

namespace APIServices.Implementations
{
    using APIServices.Interfaces;
    using Marvin.Models.InputModels;
    using Marvin.Models.Dtos;
    using System.Net.Http;
    using System.Net.Http.Json;
    using System.Collections.Generic;
    using System.Threading.Tasks;
    using Newtonsoft.Json;
    using ILogger = Serilog.ILogger;
    using System.ComponentModel.Design;
    using System.Reflection.Emit;

    public class CognitiveMlApi : ICognitiveMlApi

    {
        
        private readonly HttpClient _httpClient;
        private readonly ILogger _logger = Log.ForContext<CognitiveMlApi>();
        public CognitiveMlApi(HttpClient httpClient)
        {
            _httpClient = httpClient;
        }

 
        /// <summary>
        /// Posts to api/MlEndpoints relative to the client's BaseAddress. A non-success status
        /// throws HttpRequestException, and a JSON null body yields null.
        /// </summary>
        public async Task<int[]> GetCognitiveStates(string base64String)
        {
            var payload = new CognitiveStatePayload { Payload = base64String };
            var response = await _httpClient.PostAsJsonAsync($"api/MlEndpoints", payload);
            response.EnsureSuccessStatusCode();
            return await response.Content.ReadFromJsonAsync<int[]>();
        }
    }
}

namespace APIServices.Interfaces
{
    /// <summary>
    /// Input shape grouping the user and time, the module position, the tracking switches, three
    /// emotion valuations, the previous vector, on-demand requests and a happiness value.
    /// </summary>
    public class LearnerStateModelInput
    {
        public Common Common { get; set; }
        public Module Module { get; set; }
        public UserBehaviourTracking UserBehaviourTracking { get; set; }
        public ModuleValuation PreviousModuleValuation { get; set; }
        public ModuleValuation PreviousModuleSelfValuation { get; set; }
        public ModuleValuation CurrentModuleSelfValuation { get; set; }
        public LearningVector PreviousLearningVector { get; set; }
        public OnDemand OnDemand { get; set; }
        public int HappinessScale { get; set; }
    }
    public class Common
    {
        public DateTime Timestamp { get; set; }
        public int UserId { get; set; }
    }

    public class Module
    {
        public string Name { get; set; }
        public int CourseId { get; set; }
        public LinkedList<int> CourseNodeStack { get; set; }
        public List<int> Nodes { get; set; }
        public int PreviousNodeId { get; set; }
        public int CurrentNodeId { get; set; }
        public int NextNodeId { get; set; }
        public string ComplexityLevel { get; set; }
        public int Timer { get; set; }
        public int NumberOfTries { get; set; }
        public int TrialsAmount { get; set; }
    }

    public class UserBehaviourTracking
    {
        public bool EyeFaceTracking { get; set; }
        public bool MouseTracking { get; set; }
        public bool Keystrokes { get; set; }
    }

    /// <summary>
    /// Three float scores; the input uses this shape for the previous assessment, the previous
    /// self-assessment and the current self-assessment.
    /// </summary>
    public class ModuleValuation
    {
        public float Boredom { get; set; }
        public float Frustration { get; set; }
        public float Engagement { get; set; }
    }

    public class OnDemand
    {
        public int ButtonSelfValuation { get; set; }
        public bool Simplify { get; set; }
        public bool Repeat { get; set; }
        public bool GoDeeper { get; set; }
    }

    /// <summary>
    /// Output shape: the next learning vector plus a trust level, an emoji symbol and two flags.
    /// </summary>
    public class LearnerStateModelOutput
    {
        public LearningVector NextStepOnLearningPath { get; set; }
        public double TrustLevel { get; set; }
        public string EmojiSymbol { get; set; }
        public bool UseLastSelfAssessment { get; set; }
        public bool AdditionalAssignment { get; set; }
    }

    public class LearningVector
    {
        public LearningVectorDirection Direction { get; set; }
        public DifficultyLevel DifficultyLevel { get; set; }
        /// <summary>
        /// Nullable, so a vector can carry a direction and difficulty without a concrete next node.
        /// </summary>
        public int? NextNodeOnLearningPath { get; set; }
        public bool IsSelfEstimationApplicable { get; set; }
    }
}
