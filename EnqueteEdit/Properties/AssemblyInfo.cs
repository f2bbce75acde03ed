using System.Runtime.CompilerServices;

// The tests read the built-in language tables (LanguageEN / LanguageJP are internal).
[assembly: InternalsVisibleTo("xSyncClassroom.Tests")]
