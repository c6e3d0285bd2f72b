namespace DalvoTro
{
    /// <summary>
    /// What the slides of one editor share: the size of the screen they are made for.
    /// </summary>
    public class SlideMaster
    {
        private int width;
        private int height;

        internal SlideMaster( int width, int height )
        {
            this.width = width;
            this.height = height;
        }

        internal SlideMaster( SlideMaster master )
        {
            this.width = master.width;
            this.height = master.height;
        }
    }
}
