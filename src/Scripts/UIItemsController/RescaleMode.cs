public enum RescaleMode
{
    /// <summary>
    /// changeWidth is 0, the value of an unset field.
    /// </summary>
    changeWidth, //means that when renedering, width of item will be automaticaly recalculated in proportion to it's original size
    //with respect to it's original size and original height
    changeHeight //respectively by height
}
