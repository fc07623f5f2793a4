-- Stand-in for Netfabb's configuration database (netfabbConfigDatabase.db): only the workspace
-- table that the integration reads and writes, with the columns of its integration workspace.
CREATE TABLE MACHINE_POOL_MACHINE (
    MP_ID TEXT PRIMARY KEY,
    MP_NAME TEXT,
    MP_DESCRIPTION TEXT,
    MP_MANUFACTURER TEXT,
    MP_TECHNOLOGY TEXT,
    MP_ICON TEXT,
    MP_PLATFORMSIZE TEXT,
    MP_START_WITH INTEGER,
    MP_ENGINE TEXT,
    MP_WORKSPACE TEXT,
    MP_MACHINE_GROUP TEXT,
    MP_TIER INTEGER,
    MP_LASERCOUNT INTEGER,
    MP_ORDER_INDEX INTEGER,
    MP_SETTINGS TEXT,
    MP_SUPPORTSCRIPT TEXT,
    MP_REPAIRSCRIPT TEXT,
    MP_DEFAULT_PARTS TEXT
);
