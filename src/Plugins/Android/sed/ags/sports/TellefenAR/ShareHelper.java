package sed.ags.sports.TellefenAR;

import android.app.Activity;
import android.content.Intent;
import android.net.Uri;

import java.io.File;

/**
 * Shares the newest screenshot through Android's share chooser; ShareButtonHandler calls it through
 * the Android bridge.
 */
public class ShareHelper {

	/**
	 * Shares the newest Screenshot-*.png in the Tellefen folder of the app's external files folder
	 * (Unity's persistentDataPath), as an image/png.
	 */
	public void share(Activity activity) {
		File newest = null;
		File[] files = new File(activity.getExternalFilesDir(null), "Tellefen").listFiles();

		if (files != null) {
			for (File file : files) {
				String name = file.getName();
				if (name.startsWith("Screenshot-") && name.endsWith(".png") && (newest == null || file.lastModified() > newest.lastModified())) {
					newest = file;
				}
			}
		}
		if (newest == null) {
			return;
		}

		Intent intent = new Intent(Intent.ACTION_SEND);
		intent.setType("image/png");
		intent.putExtra(Intent.EXTRA_STREAM, Uri.fromFile(newest));
		activity.startActivity(Intent.createChooser(intent, null));
	}
}
