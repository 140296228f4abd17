/*
 * Three lifecycle states a project can have; the sample data uses StandBy.
 */
namespace myBoard.App.Portfolio
{
    public enum ProjectStatus
    {
        WorkInProgress,
        Finished,
        StandBy
    }
    
}
