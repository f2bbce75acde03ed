using System.Windows;

// Default control templates live in Themes/Generic.xaml of this assembly; there are no
// per-theme dictionaries.
[assembly: ThemeInfo(ResourceDictionaryLocation.None, ResourceDictionaryLocation.SourceAssembly)]
