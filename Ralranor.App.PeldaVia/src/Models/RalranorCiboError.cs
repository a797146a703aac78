namespace Ralranor.App.PeldaVia.Models
{
    /// <summary>
    /// Error raised by the app that has only a message and no code.
    /// </summary>
    public class RalranorCiboError
    {
        public RalranorCiboError(string message)
        {
            Message = message;
        }

        // Wir müssen hier keinen ErrorCode so wie bei der offiziellen CiboError-Property mitgeben,
        // da die CiboApi RalranorApp-spezifische Fehlermeldungen auch immer mit einer offiziellen CiboError
        // beantwortet, mit Ausnahme der NoConnectionException. Letztere hat aber auch keine ErrorCode.
        public string Message { get; }
    }
}
