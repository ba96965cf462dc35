/*
 * Event data that pairs a photo ID with the bytes transferred so far and the total, and derives a
 * completion percentage.
 */
namespace Dranefen.FlickrServices
{
    public sealed class TransferProgressEventArgs: FlickrPhotoEventArgs
    {
        private long _totalBytes;

        private long _currentByte;

        public TransferProgressEventArgs(string photoID, long currentByte, long totalBytes): base(photoID)
        {
            _currentByte = currentByte;
            _totalBytes = totalBytes;
        }

        /// <summary>
        /// Multiplies by 100 in long arithmetic, then divides as float: 512 of 2048 bytes gives
        /// 25.0. A zero total yields NaN or Infinity rather than an exception.
        /// </summary>
        public float ProgressPercents { get { return (float) (_currentByte*100)/(float) _totalBytes; } }

        public long TotalBytes
        {
            get { return _totalBytes; }
        }

        public long CurrentByte
        {
            get { return _currentByte; }
        }
    }
}
