/*
 * Holds the background, filename label and drag-scroll references of one file list row.
 */
using UnityEngine;

public class FileItem : MonoBehaviour {	
	public UISprite sprBackground;
	public UILabel lblFilename;
	public UIDragScrollView scrDrag;
}
