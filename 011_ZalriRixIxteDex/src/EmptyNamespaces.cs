// Namespaces that this part's files name in a using line but that hold nothing.
namespace ZalriRix.IxteDex.Utilities { }
