/*
 * Holds shared constants and mutable static settings: a layer-order enum, cross-promotion store
 * links, the currently chosen promo sprite and link, and device details. setPromoDetails writes
 * one sprite file name together with its matching link. GameAppServices.GetDeviceInformation fills
 * the PHONE_ fields and PromoAppStoreIsGooglePlay.
 */
namespace ShinobiStrike
{
    public class CConstants
    {
        /// <summary>
        /// The values are consecutive from 1: kMiddleground is 2, kForeground is 3 and DrawLayer is
        /// 4.
        /// </summary>
        public enum LayerPosition
        {
            kBackground = 1,
            kMiddleground,
            kForeground,
            DrawLayer
        };

        // Cross Promotion

        public static string playstore_axman_url = "https://play.google.com/store/apps/details?id=app.ixtevia.axman";
        public static string playstore_klinker_url = "https://play.google.com/store/apps/details?id=app.ixtevia.Klinkers";
        public static string playstore_pirouette_url = "https://play.google.com/store/apps/details?id=app.ixtevia.pirouette";
        public static string playstore_jumpornot_url = "https://play.google.com/store/apps/details?id=app.ixtevia.jumpornot";
        public static string playstore_shinobistrike_url = "http://play.google.com/store/apps/details?id=app.ixtevia.shinobistrike";
        public static string playstore_trafficjam_url = "https://play.google.com/store/apps/details?id=app.ixtevia.trafficjam";

        /// <summary>
        /// Both promo fields stay empty until setPromoDetails runs.
        /// </summary>
        public static string CrossPromoSpriteImage = "";
        public static string CrossPromoUrl = "";

        public static string PHONE_MANUFACTURER = string.Empty;
        public static string PHONE_MODEL = string.Empty;
        public static string PHONE_PRODUCT = string.Empty;
        public static string PHONE_HARDWARE = string.Empty;
        public static string PHONE_BRAND = string.Empty;
        /// <summary>
        /// False until GameAppServices.GetDeviceInformation sets it; nothing in this class sets it
        /// back.
        /// </summary>
        public static bool PromoAppStoreIsGooglePlay = false;

        /// <summary>
        /// The selector is the literal 0, so a call sets the first pairing. Each case sets the
        /// image and the link together; a case that set only one would leave the other from an
        /// earlier call.
        /// </summary>
        public static void setPromoDetails()
        {
            switch (0)
            {
                // Axman
                case 0:
                    {
                        CrossPromoSpriteImage = "axman.png";
                        CrossPromoUrl = playstore_axman_url;
                        break;
                    }

                // Klinkers
                case 1:
                    {
                        CrossPromoSpriteImage = "klinkers.png";
                        CrossPromoUrl = playstore_klinker_url;
                        break;
                    }

                // Pirouette
                case 2:
                    {
                        CrossPromoSpriteImage = "pirouette.png";
                        CrossPromoUrl = playstore_pirouette_url;
                        break;
                    }

                // Jump Or Not
                case 3:
                    {
                        // The file name must match the asset's name exactly as spelled here.
                        CrossPromoSpriteImage = "jumpornut.png";
                        CrossPromoUrl = playstore_jumpornot_url;
                        break;
                    }
                // Shinobi Strike
                case 4:
                    {
                        CrossPromoSpriteImage = "shinobistrike.png";
                        CrossPromoUrl = playstore_shinobistrike_url;
                        break;
                    }
                // Traffic Jam
                case 5:
                    {
                        CrossPromoSpriteImage = "trafficjam.png";
                        CrossPromoUrl = playstore_trafficjam_url;
                        break;
                    }
            }
        }

    }
}
