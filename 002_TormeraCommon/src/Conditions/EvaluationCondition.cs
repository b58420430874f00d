/*
 * Implements a time-limited evaluation condition kept in a storage context under Key. Each read of
 * Value loads the stored first-run and last-run times, decrypting them from a Base64 AES value. It
 * advances the last-run time to the current UTC time if that is later, then writes the pair back.
 * Value is true while the span from first run to last run stays within Duration and the clock is
 * not before the first run. Expires derives a local date from the first run plus Duration.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Dynamic;
using System.Globalization;
using System.IO;
using System.Linq.Expressions;
using System.Security.Cryptography;
using System.Text;
using Tormera.Core;

namespace Tormera.Common.Conditions
{
    internal class EvaluationCondition : ICondition
    {
        private readonly IContext _context;
        private readonly ITime _dateTimeProvider;
        /// <summary>
        /// Defaults used when nothing could be loaded. With MinValue and MaxValue, the span far
        /// exceeds any Duration, so Value is false.
        /// </summary>
        private DateTime _firstRun = DateTime.MinValue;
        private DateTime _lastRun = DateTime.MaxValue; 

        public EvaluationCondition(IContext conditionStorageContext, ITime dateTimeProvider)
        {
            _context = conditionStorageContext;
            _dateTimeProvider = dateTimeProvider;
            Duration = TimeSpan.FromDays(30);
        }

        public event EventHandler ValueChanged;

        public bool Value 
        { 
            get
            {
                // Reading Value has side effects: it reloads state from the context and always
                // stores an updated value again.
                string encryptedEvaluationDetails = _context.GetValue<string>(Key);
                Decrypt(encryptedEvaluationDetails);

                DateTime time = _dateTimeProvider.UtcNow();
                // The last-run time only moves forward. Setting the clock back does not shorten
                // the measured span, and going before the first run fails the time >= _firstRun
                // test.
                if (time > _lastRun)
                {
                    _lastRun = time;
                }
                var difference = _lastRun.Subtract(_firstRun);
                StoreUpdatedEvaluationInformation();
                // Example with the default 30 days: a first run at day 0 and a last run at day 31
                // gives 31 days, which is greater than Duration, so Value is false.
                return difference <= Duration && time >= _firstRun;
            }
            set => throw new NotSupportedException();
        }

        private void StoreUpdatedEvaluationInformation()
        {
            // The "R" pattern contains no hyphen, so the two times joined with '-' can be split
            // back into exactly two parts by Decrypt.
            var evaluationDetails = string.Format(CultureInfo.InvariantCulture, "{0:R}-{1:R}", _firstRun, _lastRun);

            var asciiBytes = new UnicodeEncoding().GetBytes(evaluationDetails);
            var encryptionAlgorithm = GetEncryptionAlgorithm();
            var memoryStream = new MemoryStream();
            using (var crypto = new CryptoStream(memoryStream, encryptionAlgorithm.CreateEncryptor(), CryptoStreamMode.Write))
            {
                crypto.Write(asciiBytes, 0, asciiBytes.Length);
                crypto.Close();
            }

            byte[] encrypted = memoryStream.ToArray();

            string encryptedEvaluationDetails = Convert.ToBase64String(encrypted);
            _context.SetValue(Key, encryptedEvaluationDetails);
        }

        /// <summary>
        /// Encryption and decryption both use an identically configured Aes instance from here, so
        /// a stored value round-trips.
        /// </summary>
        private static Aes GetEncryptionAlgorithm()
        {
            var lodLisc = Aes.Create();
            lodLisc.IV = new byte[16];
            lodLisc.Key = new byte[32];
            lodLisc.Padding = PaddingMode.Zeros;
            return lodLisc;
        }

        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes", Justification = "Reviewed. Suppression is OK here.")]
        private void Decrypt(string encryptedEvaluationDetails)
        {
            // No stored value means a first run: both times are set to now, which makes Value true
            // at once.
            if(string.IsNullOrEmpty(encryptedEvaluationDetails))
            {
                _firstRun = _dateTimeProvider.UtcNow();
                _lastRun = _dateTimeProvider.UtcNow();
                return;
            }
            var encryptionAlgorithm = GetEncryptionAlgorithm();
            var decryptedBytes = Array.Empty<byte>();
            try
            {
                var bytesEncrypted = Convert.FromBase64String(encryptedEvaluationDetails);
                var memoryStream = new MemoryStream(bytesEncrypted);
                using (var crypto = new CryptoStream(memoryStream, encryptionAlgorithm.CreateDecryptor(), CryptoStreamMode.Read))
                {
                    decryptedBytes = new byte[bytesEncrypted.Length];
                    for (int read = 0, n; read < decryptedBytes.Length; read += n)
                        if ((n = crypto.Read(decryptedBytes, read, decryptedBytes.Length - read)) == 0) throw new EndOfStreamException();
                }
            }
            catch(FormatException)
            {
                // A value that is not valid Base64 leaves the fields as they were, which for a new
                // instance are the MinValue/MaxValue defaults.
                return;
            }
            var decodedEvaluationDetails = new UnicodeEncoding().GetString(decryptedBytes);
            // A part that fails to parse leaves its field unchanged. Parsed times are treated as
            // universal and kept in UTC.
            var evaluationDetails = decodedEvaluationDetails.Split('-');
            if(evaluationDetails.Length == 2)
            {
                if (DateTime.TryParse(evaluationDetails[0], CultureInfo.InvariantCulture, DateTimeStyles.AssumeUniversal, out DateTime dateTimeResult))
                {
                    _firstRun = dateTimeResult.ToUniversalTime();
                }

                if (DateTime.TryParse(evaluationDetails[1], CultureInfo.InvariantCulture, DateTimeStyles.AssumeUniversal, out DateTime dateTimeResult1))
                {
                    _lastRun = dateTimeResult1.ToUniversalTime();
                }
            }
        }

        [SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode", Justification = "Internal condition properties are used for testing.")]
        public string Key { get; internal set; }

        [SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode", Justification = "Internal condition properties are used for testing.")]
        public TimeSpan Duration { get; internal set; }

        public DateTime Expires
        {
            get
            {
                // Reading Value first refreshes _firstRun from storage, and also updates the
                // stored last-run time as a side effect.
                var value = Value;
                return _firstRun.Add(Duration).ToLocalTime().Date;
            }
        }
    }
}
