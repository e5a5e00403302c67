// Namespaces that the part's files import and that hold no type of their own yet; declaring them
// lets those using lines stand.
namespace ALRINOR.Renvirio.Exceptions { }
namespace ALRINOR.Renvirio.Wizards.InternalGSMModem { }
namespace ALRINOR.Renvirio.Connections.Phonebook { }
namespace ALRINOR.Renvirio.Connections.Ip { }
