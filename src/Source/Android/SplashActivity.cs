/*
 * Starts the app: this launcher activity opens MainActivity as soon as it is created, and
 * NoHistory keeps it off the back stack once it is left.
 */
using Android.App;
using Android.Content;
using Android.OS;
using Android.Support.V7.App;

namespace rutv
{
    [Activity(Label = "@string/app_name", Theme = "@style/AppTheme.NoActionBar", MainLauncher = true, NoHistory = true)]
    public class SplashActivity : AppCompatActivity
    {
        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            StartActivity(new Intent(this, typeof(MainActivity)));
        }
    }
}
