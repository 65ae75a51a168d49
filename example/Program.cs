/*
 * Drives the course and user-course API clients as a caller would, with both sharing one
 * HttpClient: it posts an empty course, prints how many courses the list returns, prints the
 * RegisterForCourse result, then writes each survey question on its own line.
 */
using APIServices.Implementations;
using APIServices.Interfaces;
using Marvin.Models.InputModels;
using Microsoft.Extensions.Logging.Abstractions;

// Uses the library as a caller would, against the API at the address given as the first argument.
var httpClient = new HttpClient { BaseAddress = new Uri(args.Length > 0 ? args[0] : "http://127.0.0.1:5080/") };

// Both clients use the same HttpClient, so their relative request paths resolve against the one
// base address; NullLogger discards all log output.
var courseApi = new CourseApi(httpClient, NullLogger<CourseApi>.Instance);
await courseApi.AddCourse(new CourseInputModel());
var courses = await courseApi.GetCourses();
Console.WriteLine($"Courses: {courses.Count}");

var userCourseApi = new UserCourseApi(httpClient, NullLogger<UserCourseApi>.Instance);
Console.WriteLine($"Registered for course 1: {await userCourseApi.RegisterForCourse(1, 1)}");
foreach (var question in await userCourseApi.GetUserEngagementSurvey("en"))
    Console.WriteLine($"{question.QuestionId}. {question.Question} ({question.Min}-{question.Max})");

Console.WriteLine($"Next level up from Normal: {StateTransition.GetNextLevel(DifficultyLevel.Normal, true)}");
