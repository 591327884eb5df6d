/*
 * Finds each exported, non-generic class that derives from GameTable in the loaded assemblies,
 * creates one instance of each, and starts them in two passes. In the first pass every table runs
 * Init, and in the second every table runs LoadFromXML; only then is the manager marked as
 * initialised. UnInit calls UnInit on each table and clears the flag, but the instances stay in
 * the list.
 */
namespace Common
{   // namespace Common started

using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using Utility;

public class GameTableManager : MonoSingleton<GameTableManager>
{   // class GameTableManager started
    private bool is_inited_ = false;
    private List<GameTable> game_table_list_ = new List<GameTable>();

    public bool isInited{
        get{ return this.is_inited_; }
    }

    public void Init()
    {   // Init started
        this.CreateTableClass();

        // Every table finishes Init before any table loads its XML, so loading can depend on state
        // that another table set up in Init.
        foreach(GameTable table in this.game_table_list_){
            table.Init();
        }

        foreach(GameTable table in this.game_table_list_){
            table.LoadFromXML();
        }

        this.is_inited_ = true;
    }   // Init ended

    public void UnInit()
    {   // UnInit started
        foreach(GameTable table in this.game_table_list_){
            table.UnInit();
        }

        this.is_inited_ = false;
    }   // UnInit ended

    private void CreateTableClass()
    {   // CreateTableClass started
        // Only assemblies already loaded into the current AppDomain at call time are scanned, so a
        // table class in an assembly that is not yet loaded is not found.
        foreach(Assembly assem in AppDomain.CurrentDomain.GetAssemblies()){
            foreach(Type ty in assem.GetExportedTypes()){
                if(false == ty.IsClass){
                    continue;
                }

                // Generic classes are skipped because they cannot be created without type
                // arguments. Closed subclasses such as SkillTableDataManagerImpl are not generic
                // themselves, so they still pass.
                if(true == ty.IsGenericType){
                    continue;
                }

                if(true == ty.IsSubclassOf(typeof(GameTable))){
                    // Activator.CreateInstance(Type) calls the public parameterless constructor.
                    var item = Activator.CreateInstance(ty) as GameTable;
                    if(item != null){
                        this.game_table_list_.Add(item);
                    }
                }
            }
        }
    }   // CreateTableClass ended

    public override void ResetSingleton()
    {   // ResetSingleton started
        // nop
    }   // ResetSingleton ended
}   // class GameTableManager ended
}   // namespace Common ended
