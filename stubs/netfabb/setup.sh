#!/usr/bin/env bash
# Lays out the Netfabb stand-in's files where the server looks for them, below $AppData: the config
# database made from schema.sql and the sample welbetia.xml, in $AppData/Netfabb. Off Windows the
# program keeps the backslashes of %AppData%\Netfabb\... as part of a file name (File.Exists and
# SQLite), while XmlDocument reads the same path as a URI, with slashes: links under the names with
# backslashes lead to the same files.
set -euo pipefail
: "${AppData:?set AppData to a folder first}"
here=$(cd "$(dirname "$0")" && pwd)
nf="$AppData/Netfabb"
mkdir -p "$nf/ConfigDatabase"
[ -f "$nf/ConfigDatabase/netfabbConfigDatabase.db" ] || sqlite3 "$nf/ConfigDatabase/netfabbConfigDatabase.db" < "$here/schema.sql"
cp "$here/welbetia.xml" "$nf/welbetia.xml"
ln -sfn "$nf/ConfigDatabase/netfabbConfigDatabase.db" "$AppData\\Netfabb\\ConfigDatabase\\netfabbConfigDatabase.db"
ln -sfn "$nf/welbetia.xml" "$AppData\\Netfabb\\welbetia.xml"
