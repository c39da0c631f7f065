/*
 * Constants for Android game services: identifiers for five achievements and the application
 * package name.
 */
namespace EduUtils.Interface.Android {
    /// <summary>
    /// Because these are const, their values are compiled into every caller that references them.
    /// </summary>
    public static class GPGSIds {
        public const string achievement_achv_4 = "ACHIEVEMENT_ID_4_PLACEHOLDER";
        public const string achievement_achiv_1 = "ACHIEVEMENT_ID_1_PLACEHOLDER";
        public const string achievement_achiv_2 = "ACHIEVEMENT_ID_2_PLACEHOLDER";
        public const string achievement_achiv_3 = "ACHIEVEMENT_ID_3_PLACEHOLDER";
        public const string achievement_achiv_5 = "ACHIEVEMENT_ID_5_PLACEHOLDER";
        public const string package_name = "com.example.edu.german";
    }
}
