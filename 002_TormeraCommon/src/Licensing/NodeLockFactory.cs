using System;
using System.Globalization;
using System.Text;
using System.Xml;
using Tormera.Common.Conditions;
using StructureMap;

namespace Tormera.Common.Licensing
{
    internal class NodeLockFactory : ConditionFactoryBase
    {
        public NodeLockFactory(IContainer container) : base(container) {}

        protected override ICondition ParseNodeXml(XmlNode conditionNode, ILicenseManager licenseManager)
        {
            return new NodeLockCondition(licenseManager);
        }

        /// <summary>
        /// Machine name and user domain are joined with "_" and hashed with SHA-256. Characters
        /// outside ASCII become '?' before hashing.
        /// </summary>
        public static string GetNodeIdentifier()
        {
            // Typically the combination of machine name and user domain name would be unique for a given
            // computer. Often, there is only one valid login on a computer and it will be the machine
            // name. And if support is being done via remote desktop, then the same will hold true for the
            // remote user. We don't care about the user part, but if the user is altering the registry to
            // get at this number, they are already too sophisticated for basic copy protection. The main
            // idea is to make it difficult to obtain the nodelock number from one box and apply it to another.
            var building = string.Join("_", "Tormera", Environment.MachineName, Environment.UserDomainName);

            var stage1 = System.Security.Cryptography.SHA256.Create().ComputeHash(Encoding.ASCII.GetBytes(building));

            // Convert to display format as a series of uppercase hexadecimal strings.
            // NOTE: for the moment, we are going to keep the key short, as the user will have
            // to manually transform it from one computer to another.
            var stage2 = new StringBuilder();

            // Only the first six hash bytes are used, as three dash-separated groups of four
            // uppercase hex digits. For example, bytes 0A 1B 2C 3D 4E 5F give "0A1B-2C3D-4E5F",
            // always 14 characters.
            stage2.AppendFormat(CultureInfo.InvariantCulture, "{0:X2}{1:X2}", stage1[0], stage1[1]);
            stage2.AppendFormat(CultureInfo.InvariantCulture, "-{0:X2}{1:X2}", stage1[2], stage1[3]);
            stage2.AppendFormat(CultureInfo.InvariantCulture, "-{0:X2}{1:X2}", stage1[4], stage1[5]);

            return stage2.ToString();
        }
    }
}
