package sed.ags.sports.TellefenAR;

import android.app.Activity;
import android.provider.MediaStore;

import java.io.File;
import java.io.FileNotFoundException;

/**
 * Adds a saved screenshot to the device's gallery; ScreenshotButtonHandler calls it through the
 * Android bridge.
 */
public class ScreenshotHelper {

	/**
	 * Inserts the image at path into the media store, where the gallery lists it.
	 */
	public void addFileAtPathToGallery(String path, Activity activity) throws FileNotFoundException {
		MediaStore.Images.Media.insertImage(activity.getContentResolver(), path, new File(path).getName(), null);
	}
}
