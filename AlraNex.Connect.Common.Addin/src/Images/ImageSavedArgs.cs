/*
 * Event data for ImageSaved: the numeric id of the exported diagram and the path of its written
 * image file.
 */
namespace AlraNex.Connect.Common.Addin.Images;

public class ImageSavedArgs
{
    private readonly int _diagramId;
    private readonly string _filename;

    public int DiagramId => _diagramId;

    public string Filename => _filename;

    public ImageSavedArgs(int diagramId, string filename)
    {
        _diagramId = diagramId;
        _filename = filename;
    }
}
