// Stand-in for the NativeShare plug-in (the device's share sheet): plain. There is no device here;
// Share logs what would be shared and keeps it as the last share.
public class NativeShare
{
    public static NativeShare lastShared;
    public string file, subject, text;

    public NativeShare AddFile(string path) { file = path; return this; }
    public NativeShare SetSubject(string value) { subject = value; return this; }
    public NativeShare SetText(string value) { text = value; return this; }

    public void Share()
    {
        lastShared = this;
        UnityEngine.Debug.Log("Share: " + subject + " | " + text + " | " + file);
    }
}
