namespace App.Resources {
    /// <summary>
    /// KeyDown event delegate
    /// </summary>
    public delegate void KeyDownHandler(System.Windows.Forms.KeyEventArgs e);
}
