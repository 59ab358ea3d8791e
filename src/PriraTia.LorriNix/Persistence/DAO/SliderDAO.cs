/*
 * Binds the generic DAO to Slider and adds nothing, so every operation runs the Slider.*
 * statements that DAOManager builds.
 */
using System.Reflection;

using IBatisNet.DataMapper;

using log4net;

using PriraTia.LorriNix.Exception;
using PriraTia.LorriNix.Persistence.DAO;
using PriraTia.LorriNix.Transfer;

namespace PriraTia.LorriNix.Persistence.DAO
{
	public class SliderDAO : DAOManager<Slider>
	{
		private static readonly ILog _log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
	}
}
