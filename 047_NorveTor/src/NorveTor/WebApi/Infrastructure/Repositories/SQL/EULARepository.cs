/*
 * Reads a language-specific license text from a fixed folder under the 32-bit Program Files
 * directory and returns it with its Hash_SHA512 value. It returns them only when that hash differs
 * from the checksum the caller sends, so a caller whose copy is current gets an empty EULA.
 */
using Sage.ExtensionMethods;
using NorveTor.WebApi.Core.Domain;
using NorveTor.WebApi.Core.Exceptions;
using NorveTor.WebApi.Core.Helpers;
using NorveTor.WebApi.Core.Interfaces;
using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;
using System.Threading;
using System.Threading.Tasks;

namespace NorveTor.WebApi.Infrastructure.Repositories.SQL
{
    public class EULARepository : RepositoryBase<EULA>, IEULARepository
    {
        // ======================================================================
        private static readonly string[] orderByColumns = { };
        private static readonly string orderByColumnsDisplay = StringLists.CreateCommaSeparatedList(orderByColumns, true, true, "or");

        // ----------------------------------------------------------------------
        public EULARepository(IConfiguration configuration)
            : base(configuration) { }

        public override string[] OrderByColumnNames
        {
            get { return orderByColumns; }
        }

        public override string OrderByColumnNamesDisplay
        {
            get { return orderByColumnsDisplay; }
        }
        // ======================================================================
        public async Task<EULA> GetOneTimeEntryAsync(string language, string checksum, CancellationToken cancellationToken = default(CancellationToken))
        {
            EULA domain = new EULA();

			// The underscore turns the language into a file-name suffix. For example "fr" becomes
			// "_fr". "en", or any value holding characters invalid in a file name, drops the
			// suffix and selects the default file.
			language = "_" + language;
			if (language == "_en" || language.IndexOfAny(Path.GetInvalidFileNameChars()) >= 0)
			{
				language = "";
			}
			string eulaFileName = Environment.ExpandEnvironmentVariables(@"%ProgramFiles(x86)%\Sage\Sage 100 Contractor SQL\WebApi\RalviZoEULA_UTF8Encoding" + language + ".txt");
			// When no file exists for the suffix, the code falls back to the unsuffixed default
			// file.
			if (!File.Exists(eulaFileName))
			{
				language = "";
				eulaFileName = Environment.ExpandEnvironmentVariables(@"%ProgramFiles(x86)%\Sage\Sage 100 Contractor SQL\WebApi\RalviZoEULA_UTF8Encoding" + language + ".txt");
			}
			if (File.Exists(eulaFileName)) {
				string contents = File.ReadAllText(eulaFileName, Encoding.UTF8);
				string contentsChecksum = contents.Hash_SHA512();
				// A matching checksum leaves Checksum and Contents unset. A missing default file
				// gives the same empty result.
				if (contentsChecksum != checksum) {
					domain.Checksum = contentsChecksum;
					domain.Contents = contents;
				}
			}
            return domain;
        }
    }
}
