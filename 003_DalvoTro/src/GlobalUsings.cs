global using DalvoTro.Notes;
