// Stand-in for Very Simple Share (AppAdvisory.SharingSystem.VSSHARE), a store asset: it prints what it did and keeps it readable; nothing is posted anywhere.
using UnityEngine;

namespace AppAdvisory.SharingSystem
{
    public static class VSSHARE
    {
        public static bool screenshotTaken;
        public static bool shareButtonShown;

        public static void DOTakeScreenShot()
        {
            screenshotTaken = true;
            Debug.Log("VSSHARE: screenshot taken");
        }

        public static void DOOpenScreenshotButton()
        {
            shareButtonShown = true;
            Debug.Log("VSSHARE: share button shown");
        }

        public static void DOHideScreenshotIcon()
        {
            shareButtonShown = false;
            Debug.Log("VSSHARE: share button hidden");
        }
    }
}
