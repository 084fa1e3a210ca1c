namespace MyProgress.Model
{
    /// <summary>
    /// States sent on "AnnotationItem"; for AnnotationNotSave the menu's button reads SALVAR
    /// </summary>
    public enum MessageType
    {
        AnnotationNotSave = 2
    }
}
