namespace Tormera.Common.Gui
{
    public interface ISplashScreenFactory
    {
        /// <summary>
        /// Creates the splash screen, so its type can be replaced without changing callers.
        /// </summary>
        ISplashScreen GetSplashScreen();
    }
}
