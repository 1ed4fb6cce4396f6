// Stand-in for the POS host's session object model (placeholder until the host model is filled).
namespace QuateTraRMS
{
    public class Session
    {
    }
}
