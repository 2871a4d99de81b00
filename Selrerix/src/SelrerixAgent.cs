/*
 * Client agents, each with a short hyphenated display code and a readable description.
 */
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;

namespace Selrerix;

/// <summary>
/// Web is zero, so an unset SelrerixAgent value reads as Web.
/// </summary>
public enum SelrerixAgent
{
    [Display(Name="web")]
    [Description("Website")]
    Web = 0,

    [Display(Name="app-ios")]
    [Description("IOS mobile app")]
    IOSMobileApp = 1,

    [Display(Name="app-android")]
    [Description("Android mobile app")]
    AndroidMobileApp = 2,

    [Display(Name="old-mobile-app")]
    [Description("Generic mobile app")]
    MobileApp = 3
}
