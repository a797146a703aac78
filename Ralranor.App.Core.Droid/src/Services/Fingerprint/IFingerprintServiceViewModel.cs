/*
 * View model contract for fingerprint handling. It holds fingerprint info and a task completion
 * source whose task completes with a FingerPrintControlCodes value.
 */
using System.ComponentModel;
using System.Threading.Tasks;
using Ralranor.App.Core.Architecture;
using Ralranor.App.Core.Contracts;

namespace Ralranor.App.Core.Droid.Services.Fingerprint;

public interface IFingerprintServiceViewModel: IViewModel, INotifyPropertyChanged
{
    FingerprintInfo FingerprintInfo { get; set; }
    TaskCompletionSource<FingerPrintControlCodes> FingerprintServiceTcs { get; }
}
