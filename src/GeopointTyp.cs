namespace ralvaNix
{
    /// <summary>
    /// The kind of a Geopoint; a new point is an Object.
    /// </summary>
    public enum GeopointTyp
    {
        Object
    }
}
