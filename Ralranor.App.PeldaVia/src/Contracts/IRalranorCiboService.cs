using Ralranor.App.Core.Contracts;
using Ralranor.App.PeldaVia.Models;
using System.Threading.Tasks;

namespace Ralranor.App.PeldaVia.Contracts
{
    /// <summary>
    /// Wrapper service whose results report success, a CiboError or a RalranorCiboError.
    /// </summary>
    public interface IRalranorCiboService
    {
        Task<RalranorCiboServiceResult<CiboCheckInData>> CheckIn(CiboCheckInData checkInData, ICommand command);

        Task<RalranorCiboServiceResult<RalranorCheckOutResult>> CheckOut(CiboStop stop);
    }
}
