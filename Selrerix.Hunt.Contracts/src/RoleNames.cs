/*
 * Defines the role names as string constants and groups them into two arrays. AllRoles lists all
 * eleven constants, and BackOfficeRoles lists the same names except Outfitter and Hunter. A new
 * role has to be added to the arrays by hand, since nothing builds them from the constants.
 */
namespace Selrerix.Hunt
{
    public class RoleNames
    {
        /// <summary>
        /// Because these are const, they can be used in attribute arguments and switch cases.
        /// </summary>
        public const string Outfitter = "Outfitter";
        public const string Support = "Support";
        public const string SupportManager = "SupportManager";
        public const string Administrator = "Administrator";
        public const string Marketing = "Marketing";
        public const string Translator = "Translator";
        public const string Hunter = "Hunter";
        public const string Accountant = "Accountant";
        public const string Sales = "Sales";
        public const string AffiliateManager = "AffiliateManager";
        public const string ContentManager = "ContentManager";
        
        public static readonly string[] BackOfficeRoles =
        {
            Support,
            SupportManager,
            Administrator,
            Marketing,
            Translator,
            Accountant,
            Sales,
            AffiliateManager,
            ContentManager
        };

        public static readonly string[] AllRoles =
        {
            Outfitter,
            Support,
            SupportManager,
            Administrator,
            Marketing,
            Translator,
            Hunter,
            Accountant,
            Sales,
            AffiliateManager,
            ContentManager
        };
    }
}
