// Client script of the MainStandardForm master page: the shared functions in Main.js are all it needs.
