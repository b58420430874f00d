/*
 * Shows and hides a splash screen whose progress is either set directly or bound to a progress
 * provider, which is later unbound.
 */
namespace Tormera.Common.Gui
{
    public interface ISplashScreen
    {
        void Show();
        void Hide();
        void BindToProgressProvider<TProgressProvider>(TProgressProvider provider)
            where TProgressProvider : IProgressProvider;
        void UnbindFromProgressProvider<TProgressProvider>(TProgressProvider provider)
            where TProgressProvider : IProgressProvider;
        /// <summary>
        /// Takes the text of the operation, the total number of steps and the index of the current
        /// step.
        /// </summary>
        void SetProgressTo(string operation, int stepsInProcess, int currentStep);
    }
}
