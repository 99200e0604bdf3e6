/*
 * Carries two public, directly settable Image fields and nothing else.
 */
using System.Drawing;

namespace DataEntities
{
    public class DownGridData
    {
        public Image AppImage;

        public Image LevelImage;
    }
}
