// Stand-in for FluentScheduler's Registry (not served by any registry): only the base class that
// PriraTia.VelnoVo.Jobs.ManagerJob derives from. It schedules nothing.
namespace FluentScheduler
{
    public class Registry
    {
    }
}
