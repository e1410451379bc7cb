/*
 * Client store contract: load, save, clear, apply or overlay DBBase records, each scoped by an int
 * flag that defaults to -1.
 */
using System.Collections.Generic;

public interface IClientDB
{
    event GenerateKeyHandler genkey;

    void Load(int flag = -1);
    void Save(int flag = -1);
    void Clear(int flag = -1);
    void Apply(DBBase data, int flag = -1);
    void Apply(List<DBBase> data, int flag = -1);
    void OverLay(DBBase data, int flag = -1);
}
