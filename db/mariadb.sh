#!/usr/bin/env bash
# Installs Debian's mariadb-server when missing and starts a private instance on localhost:3306 with
# what the game's connection string names (user root, password YOUR_PASSWORD, database Pacmanish),
# then loads the schema. Running it again leaves a running instance as it is.
set -e
dir=/tmp/pacmanish-db
sql="mariadb --socket=$dir/sock -uroot"
command -v mariadbd >/dev/null || { apt-get update -q && DEBIAN_FRONTEND=noninteractive apt-get install -y -q mariadb-server; } >/dev/null
if ! mariadb-admin --socket=$dir/sock ping >/dev/null 2>&1; then
	[ -d $dir/data ] || mariadb-install-db --no-defaults --datadir=$dir/data --user=root >/dev/null
	# The given SQL names the table both Highscores and highscores.
	setsid mariadbd --no-defaults --datadir=$dir/data --socket=$dir/sock --port=3306 --bind-address=localhost \
		--lower_case_table_names=1 --user=root --pid-file=$dir/pid --log-error=$dir/error.log 2>/dev/null &
	for i in $(seq 60); do mariadb-admin --socket=$dir/sock ping >/dev/null 2>&1 && break; sleep 0.5; done
fi
$sql -e "ALTER USER root@localhost IDENTIFIED VIA mysql_native_password USING PASSWORD('YOUR_PASSWORD') OR unix_socket"
$sql < "$(dirname "$0")/schema.sql"
