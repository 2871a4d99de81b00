/*
 * Theme contract with availability and initialization flags, the current theme and an update call.
 */
using Selrerix.Hunt.Models;
using MvvmCross.ViewModels;

namespace Selrerix.Hunt.Services;

public interface IAppThemeService
{
    bool Available { get; }
    bool Initialized { get; }
    ApplicationThemeType CurrentTheme { get; }
    
    void UpdateAppTheme(ApplicationThemeType applicationTheme);
}
