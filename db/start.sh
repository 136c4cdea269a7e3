#!/usr/bin/env bash
# Starts the MariaDB server that the library's tests and example use, listening on 127.0.0.1:3306:
# installs Debian's mariadb-server when missing, starts it, creates the database iot_data and its
# user iot (password iot), and loads src/DataContext/schema.sql. Run as root; running it twice
# does no harm.
set -eu
cd "$(dirname "$0")/.."

if [ ! -x /usr/sbin/mariadbd ]; then
    apt-get update
    DEBIAN_FRONTEND=noninteractive apt-get install -y mariadb-server
fi

if ! mariadb-admin ping --silent >/dev/null 2>&1; then
    mkdir -p /run/mysqld
    chown mysql:mysql /run/mysqld
    [ -d /var/lib/mysql/mysql ] || mariadb-install-db --user=mysql >/dev/null
    setsid mariadbd-safe --bind-address=127.0.0.1 --port=3306 </dev/null >/dev/null 2>&1 &
    for _ in $(seq 60); do
        mariadb-admin ping --silent >/dev/null 2>&1 && break
        sleep 1
    done
fi

mariadb <<'SQL'
CREATE DATABASE IF NOT EXISTS iot_data;
CREATE USER IF NOT EXISTS 'iot'@'localhost' IDENTIFIED BY 'iot';
CREATE USER IF NOT EXISTS 'iot'@'127.0.0.1' IDENTIFIED BY 'iot';
GRANT ALL PRIVILEGES ON iot_data.* TO 'iot'@'localhost', 'iot'@'127.0.0.1';
SQL
mariadb iot_data < src/DataContext/schema.sql
echo "MariaDB is up on 127.0.0.1:3306 with database iot_data"
