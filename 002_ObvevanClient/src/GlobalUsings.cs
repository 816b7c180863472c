// The client's other names for one class: ClientCommunicator, and the readable accessors of the
// string table (Properties/Resources.resx, read through Resources2).
global using Communicator = Obvevan.Client.ClientCommunicator;
global using LocalString = Obvevan.Client.Properties.Resources;
global using Resource = Obvevan.Client.Properties.Resources;
global using StringResources = Obvevan.Client.Properties.Resources;
global using Strings = Obvevan.Client.Properties.Resources;
global using Tools = Obvevan.Client.Properties.Resources;
global using WindowTitles = Obvevan.Client.Properties.Resources;
