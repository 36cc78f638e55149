-- Main.lua: the game's Lua entry, in its plainest working form. LuaManager runs this file after the
-- hot update, then calls the globals Init and Main.
function Init()
    print("Main.lua: Init")
end

function Main()
    print("Main.lua: Main")
end
