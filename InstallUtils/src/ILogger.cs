/*
 * Declares a closable logger that takes plain or composite-format messages.
 */
namespace Syncfusion.Install.Utils
{
    public interface ILogger
    {
		void	LogMessage(string message);
		void	LogMessage(string format, params object[] args);
		void	Close();
    }
}
