// Stand-in for Android starting the app: it creates the main activity and drives its lifecycle.
// On the desktop the game runs inside OnCreate, so the rest follows when its window closes.
using ShinobiStrike;

var activity = new Activity1();
activity.PerformCreate(null);
activity.PerformStart();
activity.PerformResume();
activity.PerformPause();
activity.PerformStop();
activity.PerformDestroy();
