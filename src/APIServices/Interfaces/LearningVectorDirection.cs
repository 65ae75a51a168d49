/*
 * Names two directions of movement, with the explicit values Forward 0 and Back 1.
 */
namespace APIServices.Interfaces
{
    public enum LearningVectorDirection
    {
        Forward = 0,
        Back = 1
    }

}
