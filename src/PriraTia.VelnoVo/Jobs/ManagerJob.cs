/*
 * Defines a FluentScheduler registry whose constructor schedules no jobs.
 */
using FluentScheduler;

namespace PriraTia.VelnoVo.Jobs
{	
	public class ManagerJob : Registry
    {
        public ManagerJob()
        {
        }
        
	}
}
